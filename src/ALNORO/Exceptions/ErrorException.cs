/*
 * Exception that carries only a message; its ErrorCode property always returns 503.
 */
using System;

namespace ALNORO.Exceptions
{
    public class ErrorException : Exception
    {
        public int ErrorCode
        {
            get { return 503; }
        }
        public ErrorException(string Message)
            : base(Message)
        { }
    }
}
