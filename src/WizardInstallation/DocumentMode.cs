/*
 * Enumerates three values, View, New and Edit, nested inside GARLABEX.
 */
namespace WizardInstallation
{
    partial class GARLABEX
    {
        public enum DocumentMode
        {
            View,
            New,
            Edit
        }
    }
}
