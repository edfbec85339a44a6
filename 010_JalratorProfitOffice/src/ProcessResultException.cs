/*
 * An exception built from a ProcessResult; its ErrorMessage becomes the message and its
 * ErrorDetail becomes Details.
 */
using System;
using System.Runtime.Serialization;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// For a failed ProcessResult
    /// </summary>
    public class ProcessResultException : ApplicationException, IExceptionDetails
    {
        public ProcessResultException(ProcessResult processResult)
            : base(processResult.ErrorMessage)
        {
            Details = processResult.ErrorDetail;
        }

        public ProcessResultException(ProcessResult processResult, Exception innerException)
            : base(processResult.ErrorMessage, innerException)
        {
            Details = processResult.ErrorDetail;
        }

        /// <summary>
        /// Serialization constructor that restores only the state kept by the base class.
        /// </summary>
        protected ProcessResultException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Message longer details.
        /// </summary>
        public string Details
        {
            get;
            set;
        }
    }
}
