/*
 * Declares an exception type whose four constructors pass their arguments straight to Exception;
 * it shares its name with System.TimeoutException but does not derive from it.
 */
using System;

namespace PririNix.Welbelor.Exceptions
{
    public class TimeoutException : Exception
    {
        public TimeoutException()
        {
        }

        public TimeoutException(string message) : base(message)
        {
        }

        public TimeoutException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected TimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
