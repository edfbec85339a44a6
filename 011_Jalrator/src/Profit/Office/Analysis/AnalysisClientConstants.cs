using System;

namespace Jalrator.Profit.Office.Analysis
{
    public static class AnalysisClientConstants
    {
        /// <summary>
        /// Sixty seconds for start-up, twelve hours for an analysis to run.
        /// </summary>
        public static readonly TimeSpan AnalysisStartupTimeout = TimeSpan.FromSeconds(60);
        public static readonly TimeSpan AnalysisExecutionTimeout = TimeSpan.FromHours(12); // 12 hours

        /// <summary>
        /// Characters that sheet names may not contain.
        /// </summary>
        public static string InvalidSheetNameCharacters = ":\\/?*[]!'";

        public static string MacroNamePublish = "PublishAnalysis";
        public static string MacroNameAfterStartup = "JalratorAutoRun";
        public static string MacroNameAfterRefreshSheet = "JalratorAfterRefreshSheet";
        public static string MacroNameAfterRefreshAll = "JalratorAfterRefreshAll";

        public static readonly string FileFormatLegacyExtension = "xls";
        public static readonly string FileFormatBinaryExtension = "xlsb";

        /// <summary>
        /// Maps a file format to its extension without a dot; unknown formats throw.
        /// </summary>
        public static string GetFileFormatExtensions(AnalysisFileFormat fileFormat)
        {
            switch (fileFormat)
            {
                case AnalysisFileFormat.Legacy:
                    return FileFormatLegacyExtension;

                case AnalysisFileFormat.Binary:
                    return FileFormatBinaryExtension;

                default:
                    throw new Exception("Uknown file format: " + fileFormat.ToString());
            }
        }

        // This value determines the size of the chunk that is sent from the
        // client to the server. The max size may not be too big, as the chunk
        // will be converted into an XML document, which defines the request.
        // The XML is a string, and a .NET string can have a maximum size of
        // (2^32/2)-1 character (or 2147483647 characters). The max string
        // size if the entire theoretical maximum string size is converted
        // to a UTF-8 format, with four bytes per character, is thus
        // 2147483647 characters * 4 bytes = 8589934588 bytes or 8388607.996
        // kilobytes. Do not use the maximum chunk size, use a lower value.

        // 10485760 = 10 * 1024 * 1024 = 10MB
        public static int ClientToServerChunkSize = 10485760;
    }
}
