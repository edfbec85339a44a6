/*
 * Inserts a field placeholder for the chosen view field at the selection, as one undo step. First
 * it builds the stack of ranges around the selection start. If the field's data source is not on
 * that stack, it throws, so a field can only go inside a range fed by its own source.
 */
using System;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen.Data;

namespace Jalrator.Profit.Office.DocGen
{
	internal class InsertFieldCommand : InsertCommand
	{
		protected override bool OnExecute(RMenuItem item)
		{        
			var managedDocument = WordApp.ActiveManagedDocument;
			using (var selection = C.Wrap(managedDocument.WordApp.NativeApp.Selection))
			{
				ValidateStoryType(selection);

				using (var index = DocElementIndex.Create(managedDocument.NativeDocument))
				{
					var rangeStack = RangeStack.Build(managedDocument, index, selection.Com.Start);

					// the related data source (and thus the range in which this field exist) should exist in the range stack
					var fieldDefinition = (DocDefField)item.DataItem;
					if (!rangeStack.ContainsDataSource(fieldDefinition.DataSource.Id))
					{
						throw new ApplicationException(SR.ValidationErrorFieldOutOfScope(fieldDefinition.Data.Description, fieldDefinition.DataSource.Range.Data.Description));
					}

					using (managedDocument.WordApp.CreateUndoContext(SR.UndoDescriptionInsertField))
					{
						var field = new DocModelField(fieldDefinition.DataSource.Id, fieldDefinition.Id, fieldDefinition.Data.Description);
						field.Insert(managedDocument, null);
					}   
				}
			}

			return true;
		}
	}
}
