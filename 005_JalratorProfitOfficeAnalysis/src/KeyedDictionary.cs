/*
 * A dictionary that takes each entry's key from the value itself through a selector, and matches
 * keys with the given comparer.
 */
using System;
using System.Collections.Generic;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Dictionary whose key is taken from each added item.
    /// </summary>
    internal class KeyedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        private Func<TValue, TKey> _keySelector;

        public KeyedDictionary(Func<TValue, TKey> keySelector, IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
            _keySelector = keySelector;
        }

        public KeyedDictionary(Func<TValue, TKey> keySelector, IEnumerable<TValue> items, IEqualityComparer<TKey> comparer)
            : this(keySelector, comparer)
        {
            // Every key comes from the selector, so two items with equal keys make Add throw, as
            // Dictionary.Add does for a duplicate key.
            foreach (var item in items)
                Add(item);
        }

        public void Add(TValue item)
        {
            Add(_keySelector(item), item);
        }
    }
}
