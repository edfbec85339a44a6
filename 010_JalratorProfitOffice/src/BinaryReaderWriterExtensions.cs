/*
 * Nullable byte arrays and strings are encoded on BinaryReader and BinaryWriter with length or
 * presence prefixes. Each Read method decodes exactly what the matching Write method encodes, so
 * the pairs must stay in step.
 */
using System.IO;

namespace Jalrator.Profit.Office
{
    public static class BinaryReaderWriterExtensions
    {
        public static byte[] ReadByteArray(this BinaryReader reader)
        {
            int length = reader.ReadInt32();

            if (length == -1)
            {
                return null;
            }

            if (length == 0)
            {
                return new byte[0];
            }
            
            return reader.ReadBytes(length);
        }

        public static string ReadNullableString(this BinaryReader reader)
        {
            if (reader.ReadBoolean() == true)
            {
                return reader.ReadString();
            }

            return null;
        }

        /// <summary>
        /// The array is written as an Int32 length followed by the raw bytes. For example, {7, 8}
        /// becomes length 2 followed by two bytes, an empty array is only the length 0, and null is
        /// only -1.
        /// </summary>
        public static void WriteByteArray(this BinaryWriter writer, byte[]  value)
        {
            if (value != null)
            {
                int length = value.Length;
                writer.Write(length);

                if (length > 0)
                {
                    writer.Write(value);
                }
            }
            else
            {
                writer.Write(-1);
            }
        }

        /// <summary>
        /// A leading Boolean marks presence. When it is true, the BinaryWriter string encoding
        /// follows; when it is false, nothing follows.
        /// </summary>
        public static void WriteNullableString(this BinaryWriter writer, string  value)
        {
            if (value != null)
            {
                writer.Write(true);
                writer.Write(value);
            }
            else
            {
                writer.Write(false);
            }
        }
    }
}
