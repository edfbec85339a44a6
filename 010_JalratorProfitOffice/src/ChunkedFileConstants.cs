namespace Jalrator.Profit.Office
{
    /// <summary>
    /// ChunkedFile constants for communication with Office Add-in.
    /// </summary>
    public static class ChunkedFileConstants
    {
        /// <summary>
        /// File type tags exchanged with the Office add-in. Both sides must use identical strings.
        /// </summary>
        public static readonly string FileTypeDocument = "DocGen";
        public static readonly string FileTypeAnalysis = "Analysis";
    }
}
