/*
 * Debug-only command that flips code visibility for the first field in the selection, when that
 * field parses into a valid element. The tracker owns each wrapper, and without an active document
 * nothing happens.
 */
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	internal class ToggleShowDataCommand : WordAppCommand
	{
		public override bool IsEnabled(RMenuItem item)
		{
			return DebugHelper.IsInDebugMode && base.IsEnabled(item);
		}

		protected override bool OnExecute(RMenuItem item)
		{
			var managedDocument = Commands.WordApp.ActiveManagedDocument;
			if (managedDocument == null)
			{
				return false;
			}

			using (var tracker = new DisposableList())
			{
				var selection = tracker.Set(C.Wrap(managedDocument.WordApp.NativeApp.Selection));
				var fields    = tracker.Set(C.Wrap(selection.Com.Fields));
				// Word collections are 1-based, so index 1 is the selection's first field.
				if (fields.Com.Count > 0 && DocElement.TryCreate(tracker.Set(C.Wrap(fields.Com[1])), out var element))
				{
					using (element)
					{
						if (element.IsValid)
						{
							var isVisible = !DocumentCodeVisualizer.IsCodeVisible(element.ParsedField);
							DocumentCodeVisualizer.SetCodeVisibilty(element, isVisible);
						}
					}
				}
			}

			return true;
		}
	}
}
