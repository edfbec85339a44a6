/*
 * Extends global::DisposableList with lookup by key. A caller-supplied key provider extracts each
 * item's key, and a matching function compares it with the requested key. Every lookup scans the
 * items in order and stops at the first match, so when keys are duplicated the earliest item wins.
 */
using System;

namespace Jalrator.Profit.Office.Client
{
    public class DisposableList<TItem, TKey> : global::DisposableList<TItem>
        where TItem : class, IDisposable
    {
        Func<TItem, TKey> _keyProvider;
        Func<TKey, TKey, bool> _keyMatching;

        public DisposableList(Func<TItem, TKey> keyProvider, Func<TKey, TKey, bool> keyMatching)
        {
            _keyProvider = keyProvider;
            _keyMatching = keyMatching;
        }

        public bool ContainsKey(TKey key)
        {
            return FindIndex(key) >= 0;
        }

        public int FindIndex(TKey key)
        {
            // This is a linear scan. The key provider and the matching function both run for each
            // item until one matches, so the cost grows with Count.
            for (int count = Count, i = 0; i < count; ++i)
            {
                if (_keyMatching(_keyProvider(this[i]), key))
                    return i;
            }
            return -1;
        }

        public void Remove(TKey key)
        {
            int index = FindIndex(key);
            if (index >= 0)
            {
                RemoveAt(index);
                return;
            }
            // Unlike TryGetItem, Remove throws when the key is not found.
            throw new Exception(string.Format("Item with key '{0}' not found.", key));
        }

        public bool TryGetItem(TKey key, out TItem item)
        {
            int index = FindIndex(key);
            if (index >= 0)
            {
                item = this[index];
                return true;
            }
            // On a miss, the out parameter is set to null before returning false.
            item = null;
            return false;
        }
    }
}
