/*
 * Declares managed views of the COM dispatch interfaces for a firewall rule, the rule collection
 * and the firewall policy, plus the action and direction enums, which WizardExecuter uses to
 * register an inbound rule. Each interface is ComImport with a Guid and TypeIdentifier, making it
 * an embedded interop type matched to the COM type by identity. Members have no bodies: the
 * runtime supplies them and, because every interface is IDispatch-based, sends each call by its
 * DispId. Callers build a rule through its properties, then reach the policy's Rules collection to
 * Add or Remove rules.
 */
namespace NetFwTypeLib {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because calls go by DispId, each member's id must match the COM object's id; declaration
    /// order and the gaps between ids do not matter.
    /// </summary>
    [ComImport]
    [Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRule {
        [DispId(1)]
        string Name {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            set;
        }
        /// <summary>
        /// Name is the key that INetFwRules.Remove matches on.
        /// </summary>
        [DispId(2)]
        string Description {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            set;
        }
        /// <summary>
        /// An IP protocol number passed as a plain int.
        /// </summary>
        [DispId(5)]
        int Protocol {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(5)]
            set;
        }
        [DispId(6)]
        string LocalPorts {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(6)]
            set;
        }
        /// <summary>
        /// Takes NET_FW_RULE_DIRECTION_ values, whose numbering starts at 1.
        /// </summary>
        [DispId(11)]
        NET_FW_RULE_DIRECTION_ Direction {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(11)]
            set;
        }
        [DispId(13)]
        string InterfaceTypes {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(13)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(13)]
            set;
        }
        [DispId(14)]
        bool Enabled {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(14)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(14)]
            set;
        }
        [DispId(18)]
        NET_FW_ACTION_ Action {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(18)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(18)]
            set;
        }
    }

    /// <summary>
    /// Inherits IEnumerable so foreach and LINQ Cast can walk the rules through the GetEnumerator
    /// declared below.
    /// </summary>
    [ComImport]
    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRules : IEnumerable {
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] INetFwRule rule);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Remove([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// DispId -4 is the standard new-enum id; the custom marshaler wraps the returned COM
        /// enumerator as a .NET IEnumerator, and new hides the inherited method so calls bind here.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new IEnumerator GetEnumerator();
    }

    [ComImport]
    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwPolicy2 {
       /// <summary>
       /// Get-only; the marshaled result is the collection interface that Add and Remove act on.
       /// </summary>
       [DispId(7)]
        INetFwRules Rules {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Implicit numbering gives BLOCK 0, ALLOW 1 and MAX 2; these integers cross to COM, so
    /// reordering members changes the value sent.
    /// </summary>
    [TypeIdentifier("58FBCF7C-E7A9-467C-80B3-FC65E8FCCA08", "NetFwTypeLib.NET_FW_ACTION_")]
    public enum NET_FW_ACTION_ {
        NET_FW_ACTION_BLOCK,
        NET_FW_ACTION_ALLOW,
        NET_FW_ACTION_MAX
    }

    /// <summary>
    /// Explicit start gives IN 1, OUT 2 and MAX 3.
    /// </summary>
    [TypeIdentifier("58FBCF7C-E7A9-467C-80B3-FC65E8FCCA08", "NetFwTypeLib.NET_FW_RULE_DIRECTION_")]
    public enum NET_FW_RULE_DIRECTION_ {
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT,
        NET_FW_RULE_DIR_MAX
    }
}
