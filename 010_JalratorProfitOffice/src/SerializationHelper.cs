using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Jalrator.Profit.Office
{
    public static class SerializationHelper
    {
        private static BinaryFormatter _formatter = new BinaryFormatter();

        /// <summary>
        /// DataContract XML is tried first; on any failure the bytes are read again from a fresh
        /// stream with the binary formatter, the format SerializeToBytes writes.
        /// </summary>
        public static T DeserializeFromBytes<T>(byte[] data)
        {
            try
            {
                var serializer = new DataContractSerializer(typeof (T));
                using (var stream = new MemoryStream(data))
                    return (T)(serializer.ReadObject(stream));
            }
            catch
            {
                using (var stream = new MemoryStream(data))
                    return (T)_formatter.Deserialize(stream);
            }
        }

        public static byte[] SerializeToBytes(object instance)
        {
            using (var stream = new MemoryStream())
            {
                _formatter.Serialize(stream, instance);
                return stream.ToArray();
            }
        }
    }
}
