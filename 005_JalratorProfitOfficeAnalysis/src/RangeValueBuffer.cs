/*
 * Holds a rectangular block of cell values in memory, sized by row and column counts and placed on
 * a sheet by its top-left cell. Read replaces the array with the range's value array and records
 * its lower bound, so that the zero-based indexer maps onto it. Write assigns the whole array back
 * to the range of the same size in one call.
 */
using System;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Read/write memory buffer for worksheet cell values.
	/// </summary>
	internal class RangeValueBuffer
	{
		public RangeValueBuffer(int rowCount, int columnCount)
		{
			_rowCount = rowCount;
			_columnCount = columnCount;
			// Until Read is called, the array is zero-based and _lowerBound stays 0.
			_values = new object[_rowCount, _columnCount];
		}

		public void Read(C<Worksheet> sheet, int row, int column)
		{
			using (C<Range> sourceRange = GetValueRange(sheet, row, column))
			{
				_values = sourceRange.GetValueArray();
				// The lower bound of dimension 0 is used for both dimensions; with a 1-based
				// array, index [0,0] maps to [1,1].
				_lowerBound = _values.GetLowerBound(0);
			}
		}

		public void Write(C<Worksheet> sheet, int row, int column)
		{
			using (C<Range> targetRange = GetValueRange(sheet, row, column))
				// Important to use Value2 to prevent inefficient conversions between dates and currency
				targetRange.Com.Value2 = _values;
		}

		public int ColumnCount
		{
			get { return _columnCount; }
		}

		public int RowCount
		{
			get { return _rowCount; }
		}

		public object this[int zeroBasedRow, int zeroBasedColumn]
		{
			get { return _values[_lowerBound + zeroBasedRow, _lowerBound + zeroBasedColumn]; }
			set { _values[_lowerBound + zeroBasedRow, _lowerBound + zeroBasedColumn] = value; }
		}

		private C<Range> GetValueRange(C<Worksheet> sheet, int row, int column)
		{
			// The range spans rows row through row + _rowCount - 1, so row 5 with 3 rows covers
			// rows 5 to 7.
			return sheet.GetRange(row, column, row + _rowCount - 1, column + _columnCount - 1);
		}

		private int _rowCount, _columnCount;
		private int _lowerBound;
		private object[,] _values;
	}
}
