using System.IO;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Provides additional methods for streams.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Reads exact buffer length from the stream starting from the specified offset into the buffer.
        /// </summary>
        public static int ReadExact(this Stream stream, byte[] buffer, long offset, int length)
        {
            // offset is a stream position, not a buffer index; the buffer is always filled from
            // index 0. Returns fewer than length bytes only when the stream ends first.
            stream.Seek(offset, SeekOrigin.Begin);
            var remaining = length;
            while (remaining > 0)
            {
                var sizeRead = stream.Read(buffer, length - remaining, remaining);
                if (sizeRead == 0)
                    break;

                offset += sizeRead;
                remaining -= sizeRead;
            }

            return length - remaining;
        }
    }
}
