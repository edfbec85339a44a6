using System;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Represents a token that is issued for an IO operation.
    /// </summary>
    public interface IRetryIoToken
    {
        /// <summary>
        /// Gets the start time.
        /// </summary>
        DateTime Start { get; }
    }
}
