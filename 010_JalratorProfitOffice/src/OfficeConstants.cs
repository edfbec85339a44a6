/*
 * Shared settings: the chunk record limit, two custom document property names, the 24-hour age
 * after which ChunkFile deletes old .CHUNK files, and a temp folder name.
 */
using System;

namespace Jalrator.Profit.Office
{
    public static class OfficeConstants
    {
        public static readonly int MaxChunkRecordCount = 10000;

        public static readonly string PropertyNameAnalysisInfo = "b26664faec2b4ed0baf6a727f9073e62";

        public static readonly string PropertyNameDocumentInfo = "d609485df6724c3b8972f489238e28da";

        public static readonly TimeSpan TempFileExpiration = TimeSpan.FromHours(24);

        public static readonly string AnalysisTempFolderName = "JalratorAnalysis";
    }
}
