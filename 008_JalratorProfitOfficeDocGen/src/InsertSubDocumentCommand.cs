/*
 * Inserts a start and end marker pair for a child range at the selection, with placeholder text
 * between them, as one undo step. First it scans the existing markers for that range. Stray or
 * unpaired markers are marked invalid and dropped from the index, and a complete pair already
 * present stops the command. The selection must sit directly inside the parent range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen.Data;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	internal class InsertSubDocumentCommand : InsertCommand
	{
		protected override bool OnExecute(RMenuItem item)
		{
			var managedDocument = WordApp.ActiveManagedDocument;
			var dataSource = (DocDefDataSource)item.DataItem;

			// check if definition selection is root
			var parentRange = dataSource.Range.ParentRange;
			// A range without a parent cannot be inserted as a sub-document; the error calls it
			// the root range.
			if (parentRange == null)
			{
				throw new ApplicationException("Can not insert a root range element.");
			}

			using (var tracker = new DisposableList())
			{
				var selection = C.Wrap(managedDocument.WordApp.NativeApp.Selection, tracker);
				ValidateStoryType(selection);

				using (var index = DocElementIndex.Create(managedDocument.NativeDocument))
				{
					// validate entries
					ValidateRangeElements(index, dataSource.Id, out var invalidEntries, out var isAlreadyInserted);

					if (isAlreadyInserted)
					{
						throw new ApplicationException(SR.SubDocumentAlreadyInsertedInDocument(dataSource.Range.Data.Description));
					}

					using (managedDocument.WordApp.CreateUndoContext(SR.UndoDescriptionInsertSubDocument))
					{
						// clean invalid entries
						foreach (var invalidEntry in invalidEntries)
						{
							DocumentValidator.MarkInvalidField(invalidEntry.WordField, invalidEntry.Text + " " + SR.ValidatedElementErrorSuffix);
							index.RemoveAndDispose(invalidEntry);
						}

						var rangeStack = RangeStack.Build(managedDocument, index, selection.Com.Start);
						// The innermost range around the selection must be the parent itself. A
						// selection that is in no range, or in a deeper or unrelated range, fails.
						if (!rangeStack.TryGetTopRange(out var currentRangeDef) || !ReferenceEquals(parentRange, currentRangeDef))
						{
							if (parentRange.IsRootRange)
							{
								throw new ApplicationException(SR.InsertRangeOutOfRootScope(dataSource.Data.Description));
							}
							else
							{
								throw new ApplicationException(SR.InsertRangeOutOfScope(dataSource.Data.Description, parentRange.Data.Description));
							}
						}

						// insert range start
						var rangeStart = new DocModelRange(dataSource.Id, true, DocModelRange.RangeStartPrefix + dataSource.Data.Description);
						rangeStart.Insert(managedDocument, null);

						// insert placeholder text
						selection.Com.InsertAfter($"\r\n\r\n{SR.InsertTextAndFieldsInSubDocument}\r\n\r\n");

						// collapse selection
						selection.Com.Start = selection.Com.End;

						// insert range end
						var rangeEnd = new DocModelRange(dataSource.Id, false, DocModelRange.RangeEndPrefix  + dataSource.Data.Description);
						// InsertAfter widens the selection over the placeholder text, and the
						// selection is then collapsed to its end, so this end marker lands after
						// that text.
						rangeEnd.Insert(managedDocument, null);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Walks this range's valid entries in index order, comparing range ids case-sensitively.
		/// The first start and the first end are kept, and every later start or end is invalid. A
		/// start without an end, or an end without a start, is invalid as well. Example: start,
		/// end, start gives one invalid entry and isAlreadyInserted true; a lone start is returned
		/// as invalid and gives false.
		/// </summary>
		void ValidateRangeElements(DocElementIndex index, string rangeId, out IReadOnlyList<DocElement> invalidEntries, out bool isAlreadyInserted)
		{
			var invalidElements     = new List<DocElement>();
			DocElement startRange   = null;
			DocElement endRange     = null;

			foreach (var entry in index.ValidEntries.Where(i => i.RangeElement != null && i.RangeElement.RangeId.Equals(rangeId)))
			{
				if (entry.RangeElement.IsStartElement)
				{
					if (startRange != null)
					{
						invalidElements.Add(entry);
						continue;
					}

					startRange = entry;
					continue;                        
				}

				if (endRange == null)
				{
					endRange = entry;
					continue;
				}

				invalidElements.Add(entry);
			}

			if (startRange != null && endRange == null)
			{
				invalidElements.Add(startRange);
			}
			else if (endRange != null && startRange == null)
			{
				invalidElements.Add(endRange);
			}

			invalidEntries    = invalidElements;
			isAlreadyInserted = startRange != null && endRange != null;
		}
	}
}
