/*
 * Turns an object into an MD5 digest of its values, so objects holding equal data give equal
 * bytes. GetHash writes the root through WriteValue. WriteValue writes null as a zero byte, arrays
 * as a length followed by their elements, and other values by type code through the _writeMethods
 * table. TypeCode.Object values go to WriteObject, which writes each DataMember property in name
 * order by calling WriteValue again. The stream, writer, property cache and instance map belong to
 * one builder per call and are released when GetHash disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Helper for building a hash from an object value.
    /// Used to detect changes in properties of a DataContract object.
    /// </summary>
    public class ObjectHashBuilder : DisposableTracker
    {
        private static readonly Type _dataContractAttributeType = typeof (DataContractAttribute);
        private static readonly Type _dataMemberAttributeType = typeof (DataMemberAttribute);
        private static readonly Type _timeSpanType = typeof (TimeSpan);
        /// <summary>
        /// Indexed by TypeCode. Codes with no entry, such as Empty and DBNull, hold null.
        /// </summary>
        private static readonly Action<ObjectHashBuilder, object>[] _writeMethods = BuildWriteMethods();
        private StringBuilder _buf = new StringBuilder();
        /// <summary>
        /// Maps an object's hash code to the order in which it was first written, so an object met
        /// again is written as that small index instead of its properties.
        /// </summary>
        private Dictionary<int, int> _instances;
        /// <summary>
        /// Per-builder cache of each contract type's DataMember properties, already sorted.
        /// </summary>
        private Dictionary<Type, PropertyInfo[]> _properties;
        private MemoryStream _stream;
        private BinaryWriter _writer;

        private ObjectHashBuilder()
        {
            _stream = new MemoryStream();
            _writer = new BinaryWriter(_stream);
            _properties = new Dictionary<Type, PropertyInfo[]>();
            _instances = new Dictionary<int, int>();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The writer and stream are set to null after closing, so a second Dispose skips them.
            if (disposing)
            {
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }

                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }
            }
        }

        public static byte[] GetHash(object item)
        {
            using (var builder = new ObjectHashBuilder())
            {
                builder.WriteValue(item.GetType(), item);
                return builder.ComputeHash();
            }
        }

        private static Action<ObjectHashBuilder, object>[] BuildWriteMethods()
        {
            var methods = new Action<ObjectHashBuilder, object>[20];
            methods[(int)TypeCode.String] = (b, v) => b._writer.Write((string)v);
            methods[(int)TypeCode.Int32] = (b, v) => b._writer.Write((int)v);
            methods[(int)TypeCode.Boolean] = (b, v) => b._writer.Write((bool)v);
            methods[(int)TypeCode.Object] = (b, v) => b.WriteObject(v);
            methods[(int)TypeCode.Double] = (b, v) => b._writer.Write((double)v);
            methods[(int)TypeCode.Decimal] = (b, v) => b._writer.Write((decimal)v);
            methods[(int)TypeCode.Char] = (b, v) => b._writer.Write((char)v);
            methods[(int)TypeCode.SByte] = (b, v) => b._writer.Write((sbyte)v);
            methods[(int)TypeCode.Byte] = (b, v) => b._writer.Write((byte)v);
            methods[(int)TypeCode.Int16] = (b, v) => b._writer.Write((short)v);
            methods[(int)TypeCode.UInt16] = (b, v) => b._writer.Write((ushort)v);
            methods[(int)TypeCode.UInt32] = (b, v) => b._writer.Write((uint)v);
            methods[(int)TypeCode.Int64] = (b, v) => b._writer.Write((long)v);
            methods[(int)TypeCode.UInt64] = (b, v) => b._writer.Write((ulong)v);
            methods[(int)TypeCode.Single] = (b, v) => b._writer.Write((float)v);
            // Only the ticks are written, so DateTime values with equal ticks but a different Kind
            // hash the same.
            methods[(int)TypeCode.DateTime] = (b, v) => b._writer.Write(((DateTime)v).Ticks);
            return methods;
        }

        private byte[] ComputeHash()
        {
            // BinaryWriter may still hold buffered bytes, and flushing first makes ToArray see the
            // whole written sequence.
            _writer.Flush();

            using (var crypto = MD5.Create())
                return crypto.ComputeHash(_stream.ToArray());
        }

        private IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            if (!_properties.TryGetValue(type, out var entry))
            {
                if (!IsSerializable(type))
                    throw new Exception("Type has no DataContract attribute: " + type);

                // Sorting by name fixes the write order whatever order reflection returns, which
                // keeps the hash stable for equal data.
                _properties.Add(type, entry = type.GetProperties().Where(IsSerializable).OrderBy(i => i.Name).ToArray());
            }

            return entry;
        }

        private static Action<ObjectHashBuilder, object> GetWriteMethod(TypeCode typeCode)
        {
            return _writeMethods[(int)typeCode];
        }

        private static bool IsNullableType(Type type)
        {
            // True for reference types and Nullable<T>, the array element types that can hold
            // null.
            return !type.IsValueType || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (Nullable<>));
        }

        private static bool IsSerializable(Type info)
        {
            return info.GetCustomAttributes(_dataContractAttributeType, false).Length != 0;
        }

        private static bool IsSerializable(PropertyInfo info)
        {
            return info.GetCustomAttributes(_dataMemberAttributeType, false).Length != 0;
        }

        private void WriteObject(object item)
        {
            var itemType = item.GetType();
            // TimeSpan has TypeCode.Object but no DataContract, so it is written here as ticks
            // instead of going through GetProperties.
            if (itemType == _timeSpanType)
            {
                var value = (TimeSpan)item;
                _writer.Write(value.Ticks);
            }
            else
            {
                var hashCode = item.GetHashCode();
                if (_instances.TryGetValue(hashCode, out var index))
                    _writer.Write(index);
                else
                {
                    // The index is registered before the properties are written. A property
                    // leading back to this object is therefore written as the index, and the walk
                    // stops there.
                    _instances.Add(hashCode, _instances.Count);

                    foreach (var property in GetProperties(itemType))
                        WriteValue(property.PropertyType, property.GetValue(item, null));
                }
            }
        }

        private void WriteValue(Type type, object value)
        {
            // Null writes a single zero byte, whatever the declared type.
            if (value is null)
                _writer.Write((byte)0);
            else if (type.IsArray)
            {
                // Only one-dimensional arrays are written; any other rank throws.
                if (type.GetArrayRank() != 1)
                    throw new Exception("Only arrays with a single rank are supported.");

                var array = (Array)value;
                var length = array.Length;
                // The length comes first. For example, an int[] {5, 7} writes 2, 5, 7 as three
                // Int32 values, and an empty array writes only 0.
                _writer.Write(length);

                if (length > 0)
                {
                    var arrayType = type.GetElementType();
                    // The write method is picked once from the element type, with Nullable<T>
                    // reduced to T, so int?[] elements use the Int32 writer.
                    var writeValueMethod = GetWriteMethod(Type.GetTypeCode(Nullable.GetUnderlyingType(arrayType) ?? arrayType));
                    Action<ObjectHashBuilder, object> writerMethod;
                    // Elements that can be null are wrapped so that null writes a zero byte, as a
                    // null property does. Value-type elements use the writer directly.
                    if (IsNullableType(arrayType))
                        writerMethod = (b, v) =>
                        {
                            if (v is null)
                                b._writer.Write((byte)0);
                            else
                                writeValueMethod(b, v);
                        };
                    else
                        writerMethod = writeValueMethod;

                    foreach (var item in array)
                        writerMethod(this, item);
                }
            }
            else
            {
                // Nullable<T> is reduced to T here. A boxed Nullable that holds a value is boxed
                // as T, so the cast in the write method matches.
                GetWriteMethod(Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type))(this, value);
            }
        }
    }
}
