/*
 * Generic collection helpers. One adds items of a derived type in bulk, one returns the index of
 * the first item matching a predicate, and one adds a single item and returns it so the call can
 * be used inline.
 */
using System.Collections.Generic;

namespace Jalrator.Profit.Office.Client
{
    public static class CollectionExtensions
    {
        public static void AddRange<TBase, TItem>(this ICollection<TBase> items, IEnumerable<TItem> addItems)
            where TItem : TBase
        {
            foreach (var item in addItems)
            {
                items.Add(item);
            }
        }

        public static int FindIndex<T>(this IList<T> items, System.Func<T, bool> find)
        {
            // Count is read once before the loop. The method returns -1 when no item matches, and
            // also when the list is empty.
            for (int c = items.Count, i = 0; i < c; ++i)
            {
                if (find(items[i]))
                    return i;
            }
            return -1;
        }

        public static TItem Set<TBase, TItem>(this ICollection<TBase> items, TItem addItem)
            where TItem : TBase
        {
            items.Add(addItem);
            return addItem;
        }
    }
}
