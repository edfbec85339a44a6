/*
 * Keeps a map from string keys to simple values and stores it in a binary file or a byte array.
 * Saving calls Serialize, which writes every entry as type-tagged values through ValueWriter.
 * Scramble then encodes the payload, and WriteToStream puts an ID, a version and the payload
 * length in front of it. Load and TryLoad undo this through GetDataToRead, Scramble and
 * Deserialize. ExportData and ImportData carry only the scrambled payload without the header, so
 * their bytes are not the same as a file's bytes. All value encoding uses one static
 * SerializerInfo table shared by every reader and writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// COM callers reach this class only through _DictionaryFile, because no class interface is
    /// generated; the ProgId is the name COM clients use to create it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("97682B03-AB31-4E13-B1F6-9C4BD6FC3F38")]
    [ProgId("JalratorProfitOffice.DictionaryFile")]
    [ComDefaultInterface(typeof(_DictionaryFile))]
    [Serializable]
    public class DictionaryFile : _DictionaryFile
    {
        #region Constants

        /// <summary>
        /// Written as UTF-8 bytes at the start of every file and compared as a string on load;
        /// changing it makes every existing file fail with "Invalid header."
        /// </summary>
        private const string _fileId = "JalratorDF";
        /// <summary>
        /// A file loads only when its version field equals this exact value, so changing it drops
        /// support for files written with the old number.
        /// </summary>
        private const int _fileVersion = 1;

        #endregion Constants

        #region Instance Fields

        /// <summary>
        /// Add and SetValue accept any object, but Save and ExportData throw unless every value is
        /// null, DBNull or a type registered in SerializerInfo.
        /// </summary>
        private Dictionary<string, object> _dictionary = new Dictionary<string, object>();

        #endregion Instance Fields

        #region Instance Methods

        /// <summary>
        /// Throws on a key that already exists or on a null key; SetValue overwrites an existing
        /// key instead.
        /// </summary>
        public void Add(string key, object value)
        {
            _dictionary.Add(key, value);
        }

        public void Clear()
        {
            _dictionary.Clear();
        }

        public bool ContainsKey(string key)
        {
            return _dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Returns the scrambled payload without the file header, as a new array on each call;
        /// ImportData takes exactly this form.
        /// </summary>
        public byte[] ExportData()
        {
            return GetDataToWrite();
        }

        /// <summary>
        /// Throws KeyNotFoundException for an absent key, as the indexer does.
        /// </summary>
        public object GetValue(string key)
        {
            return this[key];
        }

        /// <summary>
        /// Unscrambles the caller's array in place before parsing it, so afterwards the array holds
        /// the plain serialized bytes and no longer what ExportData returned. Passing the same
        /// array a second time decodes it twice. All current entries are replaced.
        /// </summary>
        public void ImportData(byte[] data)
        {
            Scramble(data, false);

            Deserialize(data);
        }

        public void Load(string filePath)
        {
            LoadInternal(filePath, false);
        }

        /// <summary>
        /// Throws when the key is absent, where Dictionary.Remove would only return false.
        /// </summary>
        public void Remove(string key)
        {
            if (!_dictionary.Remove(key))
            {
                throw new Exception("Key not found: " + key);
            }
        }

        public void Save(string filePath)
        {
            // The payload is built and scrambled before any file is touched, so an unsupported
            // value throws before TempFileHandler.Create runs.
            var data = GetDataToWrite();

            using (var fileHandler = TempFileHandler.Create(filePath, true))
            {
                // FileMode.Create truncates an existing temp file, and FileShare.None keeps other
                // handles off it while it is being written.
                using (var stream = new FileStream(fileHandler.TempFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    WriteToStream(stream, data);
                }

                // Reached only after the inner stream is written and disposed; an exception while
                // writing skips Commit.
                fileHandler.Commit();
            }
        }

        public void SetValue(string key, object value)
        {
            // Adds the key, or overwrites its value if it already exists.
            this[key] = value;
        }

        public bool TryGetValue(string key, out object value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Returns false for a missing file or an I/O error while reading, but still throws for a
        /// bad header, version or payload (see LoadInternal).
        /// </summary>
        public bool TryLoad(string filePath)
        {
            return LoadInternal(filePath, true);
        }

        /// <summary>
        /// Clears the map first, so loaded entries replace the old ones rather than merge with
        /// them; a failure part way leaves only the entries read so far. The data must hold an
        /// Int32-tagged count followed by that many key and value pairs with string-tagged keys;
        /// any other tag makes a cast throw InvalidCastException.
        /// </summary>
        private void Deserialize(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                _dictionary.Clear();

                using (var reader = new ValueReader(stream))
                {
                    // Unboxing needs a tag of exactly Int32, which is what Serialize writes for
                    // Count.
                    var count = (int)reader.Read();

                    for (var i = 0; i < count; i++)
                    {
                        var key = (string)reader.Read();
                        var value = reader.Read();

                        // Add is used rather than the indexer, so a key that repeats in the data
                        // throws instead of keeping the last value.
                        _dictionary.Add(key, value);
                    }
                }
            }
        }

        private byte[] GetDataToRead(Stream stream)
        {
            using (var reader = new BinaryReader(stream))
            {
                // The header is the 10 ID bytes plus the Int32 version and the Int32 size, 18
                // bytes in all. A saved file is always longer, because the payload holds at least
                // the count: one tag byte and four data bytes.
                var minSize = _fileId.Length + 2 * sizeof(Int32);
                var isValidHeader = stream.Length > minSize;

                if (isValidHeader)
                {
                    var bytes = reader.ReadBytes(_fileId.Length);
                    isValidHeader = System.Text.Encoding.UTF8.GetString(bytes) == _fileId;
                }

                if (!isValidHeader)
                {
                    throw new Exception("Invalid header.");
                }

                var version = reader.ReadInt32();

                if (version != _fileVersion)
                {
                    throw new Exception(string.Format("Unsupported version '{0}'.", version));
                }

                var dataSize = reader.ReadInt32();

                // Rejects a negative size or one larger than the bytes left after the header; for
                // example, a 100-byte file allows at most 82.
                if (dataSize < 0 || dataSize > stream.Length - stream.Position)
                {
                    throw new Exception(string.Format("Invalid data size '{0}'.", dataSize));
                }

                // Any bytes past dataSize are ignored.
                var data = reader.ReadBytes(dataSize);

                // Decoding runs in place on the new array just read from the file.
                Scramble(data, false);

                return data;
            }
        }

        private byte[] GetDataToWrite()
        {
            byte[] data = Serialize();

            Scramble(data, true);

            return data;
        }

        /// <summary>
        /// Only a missing file and an IOException while reading respect allowReadFailure. The
        /// FileStream is opened outside the try, so a failure to open it propagates even from
        /// TryLoad. Every other read error is wrapped together with the path.
        /// </summary>
        private bool LoadInternal(string filePath, bool allowReadFailure)
        {
            if (!File.Exists(filePath))
            {
                if (allowReadFailure)
                {
                    return false;
                }

                throw new Exception("File not found: " + filePath);
            }

            // FileShare.Read lets other readers open the file at the same time, but not writers.
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    var data = GetDataToRead(stream);

                    Deserialize(data);

                    return true;
                }
                catch (IOException)
                {
                    // EndOfStreamException derives from IOException, so a payload that ends before
                    // its values do also arrives here and makes TryLoad return false.
                    if (allowReadFailure)
                    {
                        return false;
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    // Wraps header, version, size, tag and cast errors, even for TryLoad; the
                    // inner exception keeps the cause.
                    throw new Exception("Failed to read data from file: " + filePath, ex);
                }
            }
        }
        /// <summary>
        /// Adds or subtracts one pseudo-random value from 0 to 254 per byte, modulo 256, and
        /// changes the array in place. The fixed seed makes every call draw the same sequence,
        /// which is why decoding undoes an encoding of equal length. Example: if the first draw is
        /// 10, byte 250 encodes to (250 + 10) % 256 = 4 and decodes to 4 - 10 = -6, which the byte
        /// cast turns back into 250.
        /// </summary>
        private static void Scramble(byte[] data, bool encode)
        {
            var r = new Random(44965);
            int length = data.Length;

            if (encode)
            {
                for (int i = 0; i < length; i++)
                {
                    data[i] = (byte)((data[i] + r.Next(255)) % 0x100);
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    // In C# the % operator keeps a negative difference negative; the byte cast,
                    // unchecked by default, wraps it back into 0 to 255.
                    data[i] = (byte)((data[i] - r.Next(255)) % 0x100);
                }
            }
        }

        /// <summary>
        /// Writes the count first, then each key and its value as tagged values in the dictionary's
        /// enumeration order; Deserialize depends only on the count, not on that order.
        /// </summary>
        private byte[] Serialize()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new ValueWriter(stream))
                {
                    writer.Write(_dictionary.Count);

                    foreach (var pair in _dictionary)
                    {
                        writer.Write(pair.Key);
                        writer.Write(pair.Value);
                    }
                }

                // ToArray runs after the ValueWriter has been disposed, so its BinaryWriter has
                // been flushed; leaveOpen keeps the MemoryStream usable here.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Layout is the ID bytes, the Int32 version, the Int32 payload length and then the
        /// payload; BinaryWriter writes the integers little-endian, the same order BinaryReader
        /// reads in GetDataToRead.
        /// </summary>
        private void WriteToStream(Stream stream, byte[] data)
        {
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(System.Text.Encoding.UTF8.GetBytes(_fileId));
                writer.Write(_fileVersion);

                writer.Write(data.Length);
                writer.Write(data);
            }
        }
        #endregion Instance Methods

        #region Properties

        /// <summary>
        /// Returns the live dictionary, not a copy, so changing entries while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> Items
        {
            get { return _dictionary; }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for an absent key, which TryGetValue avoids; the
        /// setter adds the key or overwrites it.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return _dictionary[key];
            }
            set
            {
                _dictionary[key] = value;
            }
        }

        #endregion Properties

        #region Inner Types

        /// <summary>
        /// Base class of ValueReader and ValueWriter; its only shared member is the static
        /// SerializerInfo, and it keeps no state per instance.
        /// </summary>
        private abstract class ValueSerializer
        {
            /// <summary>
            /// Maps each supported CLR type to a one-byte tag and back. _infoPerType is looked up
            /// by exact runtime type when writing, and _infos is indexed by tag when reading.
            /// </summary>
            protected class SerializerInfo
            {
                #region Fields

                private Dictionary<Type, ReadWriteInfo> _infoPerType;
                private ReadWriteInfo[] _infos;

                #endregion Fields

                #region Constructors

                public SerializerInfo()
                {
                    // The array is sized by the enum's 19 members, so every tag from 0 to 18 is a
                    // valid index; the Null slot is never filled.
                    var valueTypesCount = Enum.GetValues(typeof(ValueType)).Length;

                    _infos = new ReadWriteInfo[valueTypesCount];
                    _infoPerType = new Dictionary<Type, ReadWriteInfo>(valueTypesCount);

                    // Each registration pairs a tag with a writer and a reader that use the same
                    // byte layout; a type without a line here can't be saved.
                    RegisterInfo<bool>(ValueType.Boolean, (w, v) => w.Write((bool)v), r => r.ReadBoolean());
                    RegisterInfo<byte>(ValueType.Byte, (w, v) => w.Write((byte)v), r => r.ReadByte());
                    RegisterInfo<char>(ValueType.Char, (w, v) => w.Write((char)v), r => r.ReadChar());
                    // DateTime and TimeSpan are stored as Int64 ticks only, so DateTime.Kind is
                    // not kept and reads back as Unspecified.
                    RegisterInfo<DateTime>(ValueType.DateTime, (w, v) => Write(w, (DateTime)v), r => ReadDateTime(r));
                    RegisterInfo<decimal>(ValueType.Decimal, (w, v) => w.Write((decimal)v), r => r.ReadDecimal());
                    RegisterInfo<double>(ValueType.Double, (w, v) => w.Write((double)v), r => r.ReadDouble());
                    RegisterInfo<Int16>(ValueType.Int16, (w, v) => w.Write((Int16)v), r => r.ReadInt16());
                    RegisterInfo<Int32>(ValueType.Int32, (w, v) => w.Write((Int32)v), r => r.ReadInt32());
                    RegisterInfo<Int64>(ValueType.Int64, (w, v) => w.Write((Int64)v), r => r.ReadInt64());
                    RegisterInfo<SByte>(ValueType.SByte, (w, v) => w.Write((SByte)v), r => r.ReadSByte());
                    RegisterInfo<Single>(ValueType.Single, (w, v) => w.Write((Single)v), r => r.ReadSingle());
                    RegisterInfo<UInt16>(ValueType.UInt16, (w, v) => w.Write((UInt16)v), r => r.ReadUInt16());
                    RegisterInfo<UInt32>(ValueType.UInt32, (w, v) => w.Write((UInt32)v), r => r.ReadUInt32());
                    RegisterInfo<UInt64>(ValueType.UInt64, (w, v) => w.Write((UInt64)v), r => r.ReadUInt64());
                    RegisterInfo<string>(ValueType.String, (w, v) => w.Write((string)v), r => r.ReadString());
                    RegisterInfo<TimeSpan>(ValueType.TimeSpan, (w, v) => Write(w, (System.TimeSpan)v), r => ReadTimeSpan(r));
                    RegisterInfo<Guid>(ValueType.Guid, (w, v) => Write(w, (System.Guid)v), r => ReadGuid(r));
                    // Elements of a two-dimensional object array are written and read recursively
                    // through WriteValue and ReadValue, so each element may be null or any
                    // supported value, including another such array.
                    RegisterInfo<object[,]>(ValueType.ObjectArrayRank2, (w, v) => Write(w, (object[,])v), ReadObjectArrayRank2);
                }
                #endregion Constructors

                #region Instance Methods

                /// <summary>
                /// Reads a tag byte and dispatches on it; Null returns without reading further, and
                /// a tag above 18 or a tag with no registration throws.
                /// </summary>
                public object ReadValue(BinaryReader reader)
                {
                    var type = (ValueType)reader.ReadByte();

                    if (type == ValueType.Null)
                    {
                        return null;
                    }

                    var typeIndex = (int)type;

                    if (typeIndex >= _infos.Length || _infos[typeIndex] == null)
                    {
                        throw new Exception("Unsupported value type: " + typeIndex);
                    }

                    var info = _infos[typeIndex];

                    return info.ReadMethod(reader);
                }

                /// <summary>
                /// DBNull is stored as Null and so reads back as null. Lookup uses the exact
                /// runtime type, so an int[] or a string[,] value is rejected even though object[,]
                /// is supported.
                /// </summary>
                public void WriteValue(BinaryWriter writer, object value)
                {
                    if (value == null || value == DBNull.Value)
                    {
                        writer.Write((byte)ValueType.Null);
                        return;
                    }

                    ReadWriteInfo info;

                    if (!_infoPerType.TryGetValue(value.GetType(), out info))
                    {
                        throw new Exception("Unsupported value type: " + value.GetType().Name);
                    }

                    writer.Write((byte)info.ValueType);
                    info.WriteMethod(writer, value);
                }

                private static DateTime ReadDateTime(BinaryReader reader)
                {
                    return new DateTime(reader.ReadInt64());
                }

                private static Guid ReadGuid(BinaryReader reader)
                {
                    return new Guid(reader.ReadBytes(16));
                }

                private object[,] ReadObjectArrayRank2(BinaryReader reader)
                {
                    var rowsCount = reader.ReadInt32();
                    var columnsCount = reader.ReadInt32();
                    var remainingBytes = reader.BaseStream.Length - reader.BaseStream.Position;

                    // Every element takes at least its one tag byte, so rows × columns can't
                    // exceed the bytes left. A 3×4 array, for example, needs at least 12. The
                    // product is computed as a long so that 65536 × 65536 can't overflow int.
                    if (rowsCount < 0 || columnsCount < 0 || (long)rowsCount * columnsCount > remainingBytes)
                    {
                        throw new Exception(string.Format("Invalid array size '{0}x{1}'.", rowsCount, columnsCount));
                    }

                    var result = new object[rowsCount, columnsCount];

                    for (var rowIndex = 0; rowIndex < rowsCount; rowIndex++)
                    {
                        for (var columnIndex = 0; columnIndex < columnsCount; columnIndex++)
                        {
                            result[rowIndex, columnIndex] = ReadValue(reader);
                        }
                    }

                    return result;
                }

                private static TimeSpan ReadTimeSpan(BinaryReader reader)
                {
                    return new TimeSpan(reader.ReadInt64());
                }

                /// <summary>
                /// Registering the same CLR type twice throws from Dictionary.Add, while reusing a
                /// tag silently replaces its array slot.
                /// </summary>
                private void RegisterInfo<T>(ValueType type, Action<BinaryWriter, object> writeMethod, Func<BinaryReader, object> readMethod)
                {
                    var info = new ReadWriteInfo()
                    {
                        ValueType = type,
                        WriteMethod = writeMethod,
                        ReadMethod = readMethod
                    };

                    _infos[(int)type] = info;
                    _infoPerType.Add(typeof(T), info);
                }

                private void Write(BinaryWriter writer, System.DateTime value)
                {
                    writer.Write(value.Ticks);
                }

                private void Write(BinaryWriter writer, System.TimeSpan value)
                {
                    writer.Write(value.Ticks);
                }

                /// <summary>
                /// Writes the row count and the column count, then the elements row by row, the
                /// same order ReadObjectArrayRank2 reads them back.
                /// </summary>
                private void Write(BinaryWriter writer, object[,] value)
                {
                    var rowsCount = value.GetLength(0);
                    var columnsCount = value.GetLength(1);

                    writer.Write(rowsCount);
                    writer.Write(columnsCount);

                    for (var rowIndex = 0; rowIndex < rowsCount; rowIndex++)
                    {
                        for (var columnIndex = 0; columnIndex < columnsCount; columnIndex++)
                        {
                            WriteValue(writer, value[rowIndex, columnIndex]);
                        }
                    }
                }

                /// <summary>
                /// ToByteArray gives 16 bytes, which ReadGuid reads back into an equal Guid.
                /// </summary>
                private static void Write(BinaryWriter writer, Guid value)
                {
                    writer.Write(value.ToByteArray());
                }

                #endregion Instance Methods

                #region Inner Types

                private class ReadWriteInfo
                {
                    #region Properties

                    public Func<BinaryReader, object> ReadMethod { get; set; }
                    public ValueType ValueType { get; set; }
                    public Action<BinaryWriter, object> WriteMethod { get; set; }
#endregion Properties
                }
                /// <summary>
                /// The member values are the tag bytes stored on disk, so reordering or inserting
                /// members changes how existing files are read; new types belong at the end.
                /// </summary>
                private enum ValueType
                {
                    Null,
                    Boolean,
                    Byte,
                    Char,
                    DateTime,
                    Decimal,
                    Double,
                    Int16,
                    Int32,
                    Int64,
                    SByte,
                    Single,
                    UInt16,
                    UInt32,
                    UInt64,
                    String,
                    TimeSpan,
                    Guid,
                    ObjectArrayRank2,
                }
                #endregion Inner Types
            }
            #region Static Fields

            private static readonly SerializerInfo _serializerInfo = new SerializerInfo();

            #endregion Static Fields

            #region Constructors

            protected ValueSerializer()
            {
            }

            #endregion Constructors

            #region Properties

            protected static SerializerInfo Info
            {
                get { return _serializerInfo; }
            }

            #endregion Properties
        }
        /// <summary>
        /// Reads tagged values from a stream through the shared table, one value per Read call.
        /// </summary>
        private sealed class ValueReader : ValueSerializer, IDisposable
        {
            #region Instance Fields

            private BinaryReader _reader;

            #endregion Instance Fields

            #region Constructors

            public ValueReader(Stream stream)
            {
                // leaveOpen is true, so disposing this reader does not close the caller's stream.
                _reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true);
            }

            /// <summary>
            /// Dispose(false) releases nothing, because the only resource is the managed reader.
            /// </summary>
            ~ValueReader()
            {
                Dispose(false);
            }

            #endregion Constructors

            #region Instance Methods

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (_reader != null)
                    {
                        _reader.Close();
                        _reader = null;
                    }
                }
            }

            public object Read()
            {
                return Info.ReadValue(_reader);
            }

            #endregion Instance Methods
        }
        /// <summary>
        /// Writes tagged values to a stream through the shared table; an unsupported value throws
        /// from Write.
        /// </summary>
        private sealed class ValueWriter : ValueSerializer, IDisposable
        {
            #region Instance Fields

            private BinaryWriter _writer;

            #endregion Instance Fields

            #region Constructors

            public ValueWriter(Stream stream)
            {
                // UTF-8 decides how Char and String values are encoded; leaveOpen lets Serialize
                // call ToArray after disposal.
                _writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true);
            }

            ~ValueWriter()
            {
                Dispose(false);
            }

            #endregion Constructors

            #region Instance Methods

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (_writer != null)
                    {
                        _writer.Close();
                        _writer = null;
                    }
                }
            }

            public void Write(object value)
            {
                Info.WriteValue(_writer, value);
            }

            #endregion Instance Methods
        }
        #endregion Inner Types
        /// <summary>
        /// COM entry point with a ref array. The reference itself is never reassigned, but
        /// ImportData unscrambles the array's contents in place.
        /// </summary>
        void _DictionaryFile.ImportData(ref byte[] data)
        {
            this.ImportData(data);
        }
    }
}
