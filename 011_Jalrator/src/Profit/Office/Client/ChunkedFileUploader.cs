using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Provides chunked upload capabilities for <see cref="OSCClient" />.
    /// </summary>
    public static class ChunkedFileUploader
    {
        /// <summary>
        /// The maximum size of a chunk in bytes.
        /// </summary>
        /// <remarks>This is not the size of a file part (the whole file).</remarks>
        private const int _maxChunkSize = 1024 * 1024 * 10;

        /// <summary>
        /// Uploads the file.
        /// </summary>
        /// <param name="fileName">The filename of the file to upload.</param>
        /// <param name="settings">The PCC settings.</param>
        /// <returns>The file id.</returns>
        public static string UploadFile(string fileName, EnvironmentSetting settings, string documentToken = null)
        {
            // Always finishes the upload, so the result is the server file id.
            return UploadFile(fileName, settings, true, documentToken);
        }

        /// <summary>
        /// When finishFileUpload is false, the chunked file id is returned instead of a finished
        /// file id.
        /// </summary>
        public static string UploadFile(string fileName, EnvironmentSetting settings, bool finishFileUpload, string documentToken = null)
        {
            var client = new OSCClient(settings);
            var fileInfo = new FileInfo(fileName);
            var fileSize = fileInfo.Length;
            // Example: a 25 MiB file with 10 MiB chunks gives ceil(2.5) = 3 chunks. An empty file
            // gives 0 chunks, so no chunk is sent.
            var chunkCount = (int) Math.Ceiling(fileSize/(double) _maxChunkSize);
            var chunkedFileId = "";
            var fileId = "";
            var hasCompleted = false;
            try
            {
                // The chunked file is registered before the file is opened; from here on a failure
                // triggers the delete in finally.
                chunkedFileId = client.UploadFileInChunks(fileName, chunkCount, documentToken);

                using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var chunk = new byte[_maxChunkSize];

                    // The full chunk size should be uploaded with each complete pass
                    // The last chunk might be incomplete and is resized in the last pass
                    var readSize = _maxChunkSize;
                    for (var x = 0; x < chunkCount; x++)
                    {
                        //resize chunk for last chunk
                        if (x == chunkCount - 1)
                        {
                            // Example: 25 MiB − 2 × 10 MiB = 5 MiB for the last chunk, so only
                            // real file bytes are sent.
                            readSize = (int) (fileSize - (chunkCount - 1)*(long) _maxChunkSize);
                            chunk = new byte[readSize];
                        }

                        // Tries to read from the specified stream
                        fileStream.Read(chunk, 0, readSize);

                        //upload chunk
                        client.UploadChunk(chunk, chunkedFileId, x + 1, documentToken);
                    }
                }

                // Only a successful finish marks completion; any earlier exception leaves
                // hasCompleted false.
                client.FinishChunkedFile(chunkedFileId, documentToken);

                hasCompleted = true;
            }
            finally
            {
                // Removes the partial upload on the server, while the original exception still
                // propagates.
                if (!hasCompleted && !string.IsNullOrEmpty(chunkedFileId))
                {
                    client.DeleteChunkedFile(chunkedFileId, documentToken);
                }

                if (hasCompleted)
                {
                    // Runs inside finally only after success; an exception here propagates to the
                    // caller.
                    if (finishFileUpload)
                    {
                        fileId = client.FinishFileUpload(chunkedFileId, Path.GetFileName(fileName), documentToken);
                    }
                    else
                    {
                        fileId = chunkedFileId;
                    }
                }
            }

            return fileId;
        }

        /// <summary>
        /// Cancellation is checked before registration and before each chunk. It ends the work
        /// without throwing, leaves hasCompleted false so the chunked file is deleted, and still
        /// returns chunkedFileId, which is null if cancelled before registration.
        /// </summary>
        public static async Task<string> UploadFileTaskAsync(string fileName, string fileType, string systemId, string fileId, bool containsSensitiveData, EnvironmentSetting settings, IProgress<ChunkedFileUploadProgress> progress, CancellationToken ct, string securityToken = null)
        {
            var fileInfo = new FileInfo(fileName);
            var fileSize = fileInfo.Length;
            var chunkCount = (int)Math.Ceiling(fileSize / (double)_maxChunkSize);
            string chunkedFileId = null;
            var hasCompleted = false;

            // Normalizes empty to null; OSCClient then falls back to the user token.
            if (securityToken != null && securityToken.Length == 0)
            {
                securityToken = null;
            }

            var client = new OSCClient(settings);
            try
            {
                // Runs the blocking service calls off the calling thread.
                await Task.Run(() =>
                {
                    if (ct.IsCancellationRequested)
                        return;

                    chunkedFileId = client.UploadFileInChunks(fileName, chunkCount, securityToken);

                    using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var remainingBytes = fileStream.Length;
                        var remainingBytesStart = remainingBytes;
                        var chunkNo = 0;

                        byte[] chunk = null;

                        // The full chunk size should be uploaded with each complete pass
                        // The last chunk might be incomplete and is resized in the last pass
                        while (remainingBytes > 0)
                        {
                            if (ct.IsCancellationRequested)
                                return;

                            // The buffer is reused for full-size chunks and only reallocated for a
                            // shorter last chunk.
                            var chunkSize = (int)Math.Min(remainingBytes, _maxChunkSize);

                            if (chunk == null || chunk.Length != chunkSize)
                            {
                                chunk = new byte[chunkSize];
                            }

                            // Tries to read from the specified stream into the current chunk
                            fileStream.Read(chunk, 0, chunkSize);

                            // Adjusts read size with each iteration
                            remainingBytes -= chunkSize;

                            //upload chunk, this increments chunknumber BEFORE it's used
                            client.UploadChunk(chunk, chunkedFileId, ++chunkNo, securityToken);

                            if (progress != null)
                            {
                                var percentage = new ChunkedFileUploadProgress();
                                // Example for 25 MiB: 40, 80 and then 100 percent. An empty file
                                // never enters the loop, so this division never sees zero.
                                percentage.ProgressPercentage = (int)(100 * (1 - (double)remainingBytes / (double)remainingBytesStart));

                                progress.Report(percentage);
                            }
                        }
                    }

                    // Replaces the finish step of UploadFile; the file is saved with its type,
                    // system, id and sensitivity flag.
                    client.SaveAndCleanupChunkedFile(securityToken, chunkedFileId, fileType, systemId, fileId,
                        containsSensitiveData);

                    hasCompleted = true;

                });
            }
            finally
            {
                if (!hasCompleted && chunkedFileId != null)
                {
                    client.DeleteChunkedFile(chunkedFileId, securityToken);
                }
            }

            // Only a cancellation ends the work without completing and without an exception; it
            // must not look like a finished upload to the caller.
            if (!hasCompleted)
            {
                throw new OperationCanceledException(ct);
            }

            // This is the chunked file id, not a file id issued by FinishFileUpload.
            return chunkedFileId;

        }

    }
}
