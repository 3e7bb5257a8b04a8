/*
 * Exception with a message whose ErrorCode always returns 404; it has no access modifier, so it is
 * internal to its assembly.
 */
using System;

namespace ALNORO.Exceptions
{
    class InvalidRequestException : Exception
    {
        public int ErrorCode
        {
            get { return 404; }
        }
        public InvalidRequestException(string Message)
            : base(Message)
        { }
    }
}
