/*
 * Stack-style helpers that work on the list's last item; each one fails on an empty list because
 * it indexes Count - 1.
 */
using System.Collections.Generic;

namespace Jalrator.Profit.Office.DocGen
{
	internal static class ListExtensions
	{
		public static T LastItem<T>(this IList<T> items)
		{
			return items[items.Count - 1];
		}

		public static T Pop<T>(this IList<T> items)
		{
			var index = items.Count - 1;
			var item = items[index];
			items.RemoveAt(index);
			return item;
		}

		public static void RemoveLast<T>(this IList<T> items)
		{
			items.RemoveAt(items.Count - 1);
		}
	}
}
