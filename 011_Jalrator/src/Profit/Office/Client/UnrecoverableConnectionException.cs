using System;
using System.Runtime.Serialization;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Used to denote a connection exception that cannot be recovered. For example, invalid credentials.
    /// </summary>
    [Serializable]
    public class UnrecoverableConnectionException : PccBaseException
    {
        public UnrecoverableConnectionException() { }
        public UnrecoverableConnectionException(string message) : base(message) { }
        public UnrecoverableConnectionException(string message, Exception inner) : base(message, inner) { }

        protected UnrecoverableConnectionException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
