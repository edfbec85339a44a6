namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Provides details about an exception.
    /// </summary>
    public interface IExceptionDetails
    {
        /// <summary>
        /// Gets a developer-friendly message containing both short and long descriptions of the exception, if they exist.
        /// </summary>
        /// <value>
        /// A developer-friendly message containing both short and long descriptions of the exception, if they exist.
        /// </value>
        string Details { get; }
    }
}
