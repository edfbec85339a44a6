/*
 * Base exception type for the client, with the standard constructors and a serialization
 * constructor that derived types such as UnrecoverableConnectionException chain to.
 */
using System;
using System.Runtime.Serialization;

namespace Jalrator.Profit.Office.Client
{
    [Serializable]
    public class PccBaseException : Exception
    {
        public PccBaseException() { }
        public PccBaseException(string message) : base(message) { }
        public PccBaseException(string message, Exception inner) : base(message, inner) { }

        protected PccBaseException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
