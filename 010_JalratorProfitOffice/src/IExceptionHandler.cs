using System;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Represents the logic for handling an exception.
    /// </summary>
    public interface IExceptionHandler
    {
        /// <summary>
        /// Handles the specified exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        void Handle(Exception ex);
    }
}
