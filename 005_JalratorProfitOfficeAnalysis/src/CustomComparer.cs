using System;
using System.Collections;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Non-generic comparer (as ListCollectionView.CustomSort needs) over a comparison of T.
    /// </summary>
    internal class CustomComparer<T> : IComparer
    {
        private Func<T, T, int> _compare;

        public CustomComparer(Func<T, T, int> compare)
        {
            _compare = compare;
        }

        public int Compare(object x, object y)
        {
            return _compare((T)x, (T)y);
        }
    }
}
