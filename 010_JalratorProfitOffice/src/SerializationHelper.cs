using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Jalrator.Profit.Office
{
    public static class SerializationHelper
    {
        private static BinaryFormatter _formatter = new BinaryFormatter();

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
                    return (T)new BinaryFormatter { Binder = new ExpectedTypesBinder(typeof(T)) }.Deserialize(stream);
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

        /// <summary>
        /// Lets the binary formatter make only the types that the expected graph holds: the expected
        /// type and its subtypes, the other types of its own library, the list that holds them and
        /// an exception's data dictionary. Any other type named in the data is refused.
        /// </summary>
        private sealed class ExpectedTypesBinder : SerializationBinder
        {
            private static readonly Type[] _containerTypes = { typeof(List<object>), new Exception().Data.GetType() };
            private readonly Type _expectedType;

            public ExpectedTypesBinder(Type expectedType)
            {
                _expectedType = expectedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, true);
                if (_expectedType.IsAssignableFrom(type)
                    || (type.Assembly == _expectedType.Assembly && type.Assembly != typeof(object).Assembly)
                    || Array.IndexOf(_containerTypes, type.DeclaringType ?? type) >= 0)
                    return type;

                throw new SerializationException("The data holds type " + typeName + ", which is no part of " + _expectedType.Name + ".");
            }
        }
    }
}
