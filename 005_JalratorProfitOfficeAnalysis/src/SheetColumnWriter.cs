using System;
using System.Collections.Generic;
using System.Diagnostics;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Used for writing a series of values or reference cells one by one.
	/// These are delayed (actual writes are committed when Commit is called).
	/// Only references are normalized as reference formulas (all other cells will always contain copied values).
	/// </summary>
	internal class SheetColumnWriter
	{
		public SheetColumnWriter(C<Worksheet> sheet, int column)
		{
			_sheet = sheet;
			_column = column;
			_row = 1;
		}

		public void AddReference(RangeReference reference)
		{
			// The address is read now, so later changes to the reference before Commit are not
			// written.
			_valueItems.Add(new ReferenceItem(reference.TargetAddress, reference));
		}

		public void AddValue(object value)
		{
			_valueItems.Add(new ValueItem(value));
		}

		public void Commit()
		{
			// The whole column is cleared first, so leftover cells from a longer earlier write do
			// not remain.
			using (C<Range> column = WorksheetExtensions.GetColumnRange(_sheet, _column))
				column.Com.Clear();
			foreach (ValueItemBase valueItem in _valueItems)
			{
				using (C<Range> range = GetNextRange())
				{
					ValueItem vi = valueItem as ValueItem;
					if (vi != null)
					{
						// Write non-reference cells as text to prevent Excel from altering the formats of the target cell
						range.Com.NumberFormat = "@";
						range.Com.Value = vi.Value;
					}
					else
					{
						// Write out references and set storage location (which will be the same as the cell we just touched)
						ReferenceItem ri = (ReferenceItem)valueItem;
						range.Com.Formula = "=" + ri.TargetAddress;
						range.Com.NumberFormat = string.Empty; // Set General number format (which is most suitable for text references)
						// The reference now owns this cell as its storage cell, which keeps
						// reading and writing the same cell that holds its formula.
						ri.Reference.StorageCell = range.WrapAsOwner();
					}
				}
			}
			// Rows are not reset, so a second Commit writes below the previous rows after clearing
			// the column.
			_valueItems.Clear();
		}

		private C<Range> GetNextRange()
		{
			return WorksheetExtensions.GetRange(_sheet, _row++, _column);
		}

		private class ReferenceItem : ValueItemBase
		{
			public ReferenceItem(string targetAddress, RangeReference reference)
			{
				Debug.Assert(targetAddress[0] != '=');
				TargetAddress = targetAddress;
				Reference = reference;
			}

			public RangeReference Reference { get; private set; }
			public string TargetAddress { get; private set; }
		}

		private class ValueItem : ValueItemBase
		{
			public ValueItem(object value)
			{
				Value = value;
			}

			public object Value { get; private set; }
		}

		private abstract class ValueItemBase
		{
			protected ValueItemBase()
			{
			}
		}

		private int _column;
		private C<Worksheet> _sheet;
		private int _row;
		private List<ValueItemBase> _valueItems = new List<ValueItemBase>();
	}
}
