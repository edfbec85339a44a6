/*
 * Holds a single progress percentage value for a chunked file upload.
 */
namespace Jalrator.Profit.Office.Client
{
    public class ChunkedFileUploadProgress
    {
        public int ProgressPercentage { get; set; }
    }
}
