/*
 * Wraps one exclusively opened read/write file, named from an id plus the .CHUNK extension, and
 * reads and writes data at explicit offsets. Create makes a new file named by a fresh
 * UniqueTimestamp id, while Open reopens an existing id. Both first start a background sweep of
 * the folder that deletes .CHUNK files whose name parses as a timestamp older than
 * OfficeConstants.TempFileExpiration. Disposing closes the stream and, when DeleteOnDispose is
 * set, also removes the file.
 */
using System.IO;
using System.Threading.Tasks;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Represents a file that contains chunked data.
    /// </summary>
    public class ChunkFile : DisposableTracker
    {
        private const string _chunkFileExtension = ".CHUNK";
        /// <summary>
        /// Only Create or Open sets this; every member that touches it assumes one of them has run,
        /// and Dispose sets it back to null.
        /// </summary>
        private FileStream _stream;

        private ChunkFile(string chunkPath, string id)
        {
            ChunkPath = chunkPath;
            Id = id;
            FilePath = GetFilePath(ChunkPath, Id);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The stream check makes a second Dispose do nothing, and the finalizer path
            // (disposing false) neither closes nor deletes the file.
            if (disposing == true && _stream != null)
            {
                _stream.Close();
                _stream = null;

                if (DeleteOnDispose == true)
                {
                    // Note: it can happen that the file is being used by other process and CANNOT be deleted !!!
                    IoFix.TryDeleteFile(FilePath);
                }
            }
        }

        public static ChunkFile Create(string path)
        {
            var chunkFile = new ChunkFile(path, new UniqueTimestamp().Id);
            chunkFile.Create();
            return chunkFile;
        }

        /// <summary>
        /// For chunkPath "C:\temp" and id "abc", this yields "C:\temp\abc.CHUNK".
        /// </summary>
        public static string GetFilePath(string chunkPath, string id)
        {
            return Path.Combine(chunkPath, id) + _chunkFileExtension;
        }

        public static ChunkFile Open(string path, string id)
        {
            var chunkFile = new ChunkFile(path, id);
            chunkFile.Open();
            return chunkFile;
        }

        /// <summary>
        /// Reads chunk of data
        /// </summary>
        /// <param name="offset">Offset of the data to be read</param>
        /// <param name="maxSize">Maximum size of data to be read</param>
        /// <param name="data">Data read</param>
        /// <returns>true if there is more data to read, otherwise false</returns>
        public bool Read(long offset, int maxSize, out byte[] data)
        {
            // Worked example for a 250-byte file with maxSize 100: offset 0 reads 100 bytes and
            // returns true, while offset 200 has 50 bytes available, reads 50 and returns false.
            // An offset at or past the end leaves zero or a negative count and throws.
            var bytesAvailable = _stream.Length - offset;
            var bytesToRead = (int) (maxSize < bytesAvailable ? maxSize : bytesAvailable);

            if (bytesToRead > 0)
            {
                data = new byte[bytesToRead];

                var bytesRead = StreamExtensions.ReadExact(_stream, data, offset, bytesToRead);

                if (bytesRead != bytesToRead)
                {
                    throw new System.Exception($"Failed to read {bytesToRead} bytes ({bytesRead} were returned) " +
                                               $"at offset {offset} from file '{FilePath}'");
                }

                return bytesAvailable > bytesRead;
            }

            throw new System.Exception($"Nothing left to read at offset {offset} in file: {FilePath}");
        }

        /// <summary>
        /// Writes the data at specified offset.
        /// </summary>
        /// <param name="offset">Offset of the data to be written</param>
        /// <param name="data">Data to be written</param>
        public void Write(long offset, byte[] data)
        {
            // Write sets the position itself, so FileOffset does not affect where the data lands;
            // writing past the end extends the file.
            _stream.Position = offset;
            _stream.Write(data, 0, data.Length);
        }

        public string ChunkPath { get; }

        public bool DeleteOnDispose { get; set; }

        public long FileOffset
        {
            get => _stream.Position;
            set => _stream.Position = value;
        }

        public string FilePath { get; }

        public string Id { get; }

        public long Size => _stream.Length;

        private void CleanupExpiredFiles()
        {
            var filePaths = Directory.GetFiles(ChunkPath, "*" + _chunkFileExtension);

            // The paths are listed synchronously, but the deletions run on a thread-pool task, so
            // Create and Open do not wait for them.
            if (filePaths.Length > 0)
            {
                Task.Run(() => { CleanupExpiredFiles(filePaths); });
            }
        }

        private void CleanupExpiredFiles(System.Collections.Generic.IEnumerable<string> filePaths)
        {
            foreach (var filePath in filePaths)
            {
                // Files whose names do not parse as a timestamp are left alone, as are files
                // younger than the expiration.
                if (UniqueTimestamp.TryParse(Path.GetFileNameWithoutExtension(filePath), out UniqueTimestamp timestamp)
                    && timestamp.ElapsedTime > OfficeConstants.TempFileExpiration)
                {
                    IoFix.TryDeleteFile(filePath);
                }
            }
        }

        private void Create()
        {
            CleanupExpiredFiles();
            // FileMode.CreateNew fails if the file already exists, and FileShare.None keeps other
            // handles out while this instance is open.
            _stream = IoFix.OpenStream(FilePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
        }

        private void Open()
        {
            CleanupExpiredFiles();
            _stream = IoFix.OpenStream(FilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }
    }
}
