/*
 * Adds an entry only when its key is absent; a present key returns false and leaves the stored
 * value untouched.
 */
using System.Collections.Generic;

namespace Jalrator.Profit.Office.DocGen
{
	internal static class CollectionExtensions
	{
		public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> items, TKey key, TValue value)
		{
			if (items.ContainsKey(key))
			{
				return false;
			}

			items.Add(key, value);
			return true;
		}
	}
}
