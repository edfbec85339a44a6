using System;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Represents the logic required to obtain user/log message texts for an exception.
    /// </summary>
    public interface IExceptionTextProvider
    {
        /// <summary>
        /// Gets the extended log text for the specified exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        string GetLogText(Exception ex);

        /// <summary>
        /// Gets the user text for the specified exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        string GetUserText(Exception ex);
    }
}
