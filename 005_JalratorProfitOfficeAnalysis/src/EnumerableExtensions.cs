using System;
using System.Collections.Generic;

namespace Jalrator.Profit.Office.Analysis
{
    static class EnumerableExtensions
    {
        /// <summary>
        /// Indicates whether there is an item that matches against the predicate.
        /// </summary>
        public static bool Exist<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            // A null sequence is treated as empty, so the result is false and the predicate is
            // never called.
            if (items != null)
                foreach (var item in items)
                {
                    // Stops at the first match, so later items are not evaluated by the predicate.
                    if (predicate(item)) return true;
                }
            return false;
        }

        /// <summary>
        /// Performs a certain action against a sequence of items.
        /// </summary>
        public static void Iterate<T>(this IEnumerable<T> items, Action<T> action)
        {
            // A null sequence is treated as empty and the action is never called.
            if (items != null)
                foreach (var item in items)
                {
                    action(item);
                }
        }
    }
}
