/*
 * Exception that only passes its message to the base Exception and adds no error code.
 */
using System;

namespace ALNORO.Exceptions
{
    public class ServerRejectedException : Exception
    {
        public ServerRejectedException(string msg) : base(msg){ }
    }
}
