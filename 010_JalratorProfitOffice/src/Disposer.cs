/*
 * Disposes an object, or each item of a collection, through a ref parameter and then sets the
 * caller's variable to null. A repeated call on the same variable therefore does nothing.
 */
using System;
using System.Collections.Generic;

namespace Jalrator.Profit.Office
{
    public static class Disposer
    {
        public static void Dispose<T>(ref T item) where T : class, IDisposable
        {
            if (item != null)
            {
                item.Dispose();
                item = default(T);
            }
        }

        public static void DisposeEnumerable<TCollection>(ref TCollection items) where TCollection : class, IEnumerable<IDisposable>
        {
            if (items != null)
            {
                foreach (IDisposable item in items)
                {
                    item.Dispose();
                }

                items = default(TCollection);
            }
        }
    }
}
