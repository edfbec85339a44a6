/*
 * An application exception for expected failures; its message, inner-exception and serialization
 * constructors pass straight through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// For expected exceptions
    /// </summary>
    public class MessageException : ApplicationException
    {
        public MessageException(string message) : base(message)
        {
        }

        public MessageException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected MessageException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
