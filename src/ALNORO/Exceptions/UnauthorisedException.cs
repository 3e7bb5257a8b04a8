/*
 * Exception that carries only a message; its ErrorCode property always returns 401.
 */
using System;

namespace ALNORO.Exceptions
{
    public class UnauthorisedException : Exception
    {
        public int ErrorCode
        {
            get { return 401; }
        }
        public UnauthorisedException(string Message)
            : base(Message)
        { }
    }
}
