/*
 * Provides a COM-visible list of objects and a typed read-only view over it. COM clients fill a
 * CSafeArray through Add and Set. .NET code wraps a getter for that array in CSafeArrayWrapper<T>,
 * which calls the getter again on each Count, indexer or enumeration and casts each item to T as
 * it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Jalrator.Profit.Office.DocGen.Data
{
    [ComVisible(true)]
    [Guid("F9848115-7CA4-413E-93F6-A51C7FEF043F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _CSafeArray
    {
        [DispId(1)]
        void Add(object value);

        [DispId(2)]
        object Get(int index);

        [DispId(3)]
        void Set(int index, object value);

        [DispId(4)]
        int Count { get; }
    }

    [Serializable]
    [ComVisible(true)]
    [Guid("11852CA9-19D4-431C-BA9A-527DB4B18C71")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CSafeArray))]
    [ProgId("JalratorDocGenData.CSafeArray")]
    [KnownType(typeof(CDocDefRange))]
    [KnownType(typeof(CDocDefDataSource))]
    [KnownType(typeof(CViewField))]
    [DataContract]
    public class CSafeArray : _CSafeArray
    {
        [DataMember] private List<object> _values = new List<object>();

        public void Add(object value)
        {
            _values.Add(value);
        }

        public object Get(int index)
        {
            return _values[index];
        }

        /// <summary>
        /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the list; Set
        /// only replaces items and cannot grow the list, which only Add does.
        /// </summary>
        public void Set(int index, object value)
        {
            _values[index] = value;
        }

        public int Count => _values.Count;
    }

    public class CSafeArrayWrapper<T> : IEnumerable<T>, IEnumerable
    {
        private readonly Func<CSafeArray> _getArray;

        public CSafeArrayWrapper(Func<CSafeArray> getArray)
        {
            _getArray = getArray;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The array and its count are read once when enumeration starts, so items added during
            // enumeration are not yielded; because this is an iterator, a null from the getter
            // throws at the first MoveNext rather than at this call.
            var array = _getArray();
            var count = array.Count;
            for(var x = 0; x < count; ++x)
                yield return (T)array.Get(x);
        }

        public int Count => _getArray().Count;

        public T this[int index] => (T)_getArray().Get(index);

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
