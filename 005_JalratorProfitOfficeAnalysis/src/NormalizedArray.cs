/*
 * Lets callers index arrays from zero whatever their lower bounds. Each constructor reads the
 * lower bounds once, and every indexer access adds them to the given index before reading or
 * writing the wrapped array itself.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Zero-based view of a one-dimensional array with any lower bound (Excel gives 1-based ones).
    /// </summary>
    internal class NormalizedArray
    {
        private Array _array;
        private int _lowerBound;

        public NormalizedArray(Array array)
        {
            _array = array;
            _lowerBound = array.GetLowerBound(0);
        }

        public int UpperBound
        {
            // Returns the last zero-based index, which is the length minus one. For example,
            // bounds 1..5 give length 5 and UpperBound 4, and an empty array gives -1.
            get { return _array.GetLength(0) - 1; }
        }

        public object this[int index]
        {
            // With lower bound 1, index 0 reads element 1 and index 4 reads element 5.
            get { return _array.GetValue(_lowerBound + index); }
            set { _array.SetValue(value, _lowerBound + index); }
        }
    }

    /// <summary>
    /// Zero-based view of a two-dimensional array with any lower bounds.
    /// </summary>
    internal class NormalizedArray2
    {
        private object[,] _array;
        private int _lowerBound0;
        private int _lowerBound1;

        public NormalizedArray2(object[,] array)
        {
            _array = array;
            _lowerBound0 = array.GetLowerBound(0);
            _lowerBound1 = array.GetLowerBound(1);
        }

        public int UpperBound0
        {
            get { return _array.GetLength(0) - 1; }
        }

        public int UpperBound1
        {
            get { return _array.GetLength(1) - 1; }
        }

        public object this[int index0, int index1]
        {
            // Each dimension is shifted by its own lower bound.
            get { return _array[_lowerBound0 + index0, _lowerBound1 + index1]; }
            set { _array[_lowerBound0 + index0, _lowerBound1 + index1] = value; }
        }
    }
}
