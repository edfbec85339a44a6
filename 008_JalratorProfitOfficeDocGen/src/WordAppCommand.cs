/*
 * Base commands tied to the shared Word app; they are enabled only when an active managed document
 * exists and is not read-only.
 */
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.DocGen
{
	internal abstract class WordAppCommand : WordAppCommand<RMenuItem>
	{
	}

	internal abstract class WordAppCommand<T> : AppCommand<T>
	{
		protected ManagedWordApp WordApp => Commands.WordApp;

		public override bool IsEnabled(T item)
		{
			var doc = WordApp.ActiveManagedDocument;
			return doc != null && !doc.IsReadOnly;
		}
	}
}
