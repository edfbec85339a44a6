using System;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Class that returns the values in a column in a worksheet one by one.
	/// </summary>
	internal class SheetColumnReader
	{
		public SheetColumnReader(C<Worksheet> sheet, int column)
		{
			_sheet = sheet;
			// Reading starts at row 1 and each call moves down one row; there is no end check.
			_row = 1;
			_column = column;
		}

		public int GetNextInt32()
		{
			return Convert.ToInt32(GetNextValue());
		}

		public C<Range> GetNextRange()
		{
			return _sheet.GetRange(_row++, _column);
		}

		public string GetNextString()
		{
			// Non-string cell values make this cast throw; an empty cell returns null.
			return (string)GetNextValue();
		}

		private object GetNextValue()
		{
			using (C<Range> range = GetNextRange())
				return range.Com.Value;
		}

		private C<Worksheet> _sheet;
		private int _row;
		private int _column;
	}
}
