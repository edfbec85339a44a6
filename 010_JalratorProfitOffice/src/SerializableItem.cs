/*
 * Base for types that turn themselves into bytes or Base64 text and back. Subclasses write their
 * fields in SerializeData and must read them in DeserializeData in exactly the same order and
 * encoding.
 */
using System;
using System.IO;

namespace Jalrator.Profit.Office
{
    public abstract class SerializableItem
    {
        protected abstract void DeserializeData(BinaryReader reader);

        protected abstract void SerializeData(BinaryWriter writer);

        public byte[] GetData()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    SerializeData(writer);
                    // ToArray copies everything written so far into a new array.
                    return stream.ToArray();
                }
            }
        }

        public string GetDataBase64()
        {
            return Convert.ToBase64String(GetData());
        }

        public void SetData(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    DeserializeData(reader);
                }
            }
        }

        public void SetDataBase64(string dataBase64)
        {
            // FromBase64String throws a FormatException for text that is not valid Base64, before
            // any field is read.
            SetData(Convert.FromBase64String(dataBase64));
        }
    }
}
