/*
 * Exception that carries only a message; its ErrorCode property always returns 400.
 */
using System;

namespace ALNORO.Exceptions
{
    public class BadDataException : Exception
    {
        public int ErrorCode
        {
            get { return 400; }
        }
        public BadDataException(string Message)
            : base(Message)
        { }
    }
}
