namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// Kind of notification message. Values are numbered from 0 and must keep their numbers.
    /// </summary>
    public enum NotificationMessageType
    {
        /// <summary>
        /// Connection established.
        /// </summary>
        Connected = 0,

        /// <summary>
        /// Analysis is completed.
        /// </summary>
        FileReady = 1,

        /// <summary>
        /// Analysis is started.
        /// </summary>
        FileStarted = 2,

        /// <summary>
        /// Analysis has failed.
        /// </summary>
        FileFailed = 3,

        /// <summary>
        /// Url.
        /// </summary>
        Url = 4,

        /// <summary>
        /// Print.
        /// </summary>
        Print = 5
    }
}
