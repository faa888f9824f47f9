/*
 * Exception for a failed token renewal, offering parameterless, message, and
 * message-plus-inner-exception constructors, plus a serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace EvsaTra.Api.Exceptions
{
    public class FailedTokenRenewException : Exception
    {
        public FailedTokenRenewException()
        {
        }



        /// <summary>
        /// Passes serialized data straight to the base Exception constructor to rebuild the
        /// exception.
        /// </summary>
        protected FailedTokenRenewException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }



        public FailedTokenRenewException(string message) : base(message)
        {
        }



        public FailedTokenRenewException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
