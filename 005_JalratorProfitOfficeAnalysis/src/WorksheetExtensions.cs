/*
 * Extension methods that fetch Excel interop ranges from a worksheet or range by row and column
 * index, read and write cell values as 2-D arrays, build sheet-qualified addresses and list pivot
 * tables. Intermediate interop objects such as Cells, Rows and Columns are opened in using blocks
 * so they are disposed before the method returns, while any range returned is left for the caller
 * to dispose. Indexes are 1-based as in Excel, and value arrays are 1-based object[,], so single
 * cells and larger blocks look the same to callers.
 */
using System;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	internal static class WorksheetExtensions
	{
		/// <summary>
		/// Fits the width of the whole sheet column to its contents; the column range is disposed
		/// right after.
		/// </summary>
		public static void AutoFitColumn(this C<Worksheet> sheet, int column)
		{
			using (var range = GetColumnRange(sheet, column))
			{
				range.Com.AutoFit();
			}
		}

		/// <summary>
		/// Moves each edge of the range by the given offsets, e.g. B2:D5 (start row 2, column 2,
		/// end row 5, column 4) with offsets (1, 0, -1, 0) becomes B3:D4. When the edges collapse
		/// to one cell, the single-cell lookup is used instead of a two-corner range.
		/// </summary>
		public static C<Range> GetAdjustedRange(this C<Range> range, int addStartRow, int addStartColumn, int addEndRow, int addEndColumn)
		{
			int rangeStartRow = range.Com.Row;
			var rangeEndRow = rangeStartRow + range.GetRowCount() - 1;
			int rangeStartColumn = range.Com.Column;
			var rangeEndColumn = rangeStartColumn + range.GetColumnCount() - 1;

			rangeStartRow += addStartRow;
			rangeStartColumn += addStartColumn;
			rangeEndRow += addEndRow;
			rangeEndColumn += addEndColumn;

			using (var sheet = range.GetWorkSheet())
			{
				if (rangeStartRow == rangeEndRow && rangeStartColumn == rangeEndColumn)
				{
					return sheet.GetRange(rangeStartRow, rangeStartColumn);
				}

				return sheet.GetRange(rangeStartRow, rangeStartColumn, rangeEndRow, rangeEndColumn);
			}
		}

		/// <summary>
		/// Moves only the bottom edge: positive adds rows, negative removes them.
		/// </summary>
		public static C<Range> GetAdjustedRange(this C<Range> range, int bottomRows)
			=> range.GetAdjustedRange(0, 0, bottomRows, 0);

		public static C<Range> GetCellRange(this C<Worksheet> sheet, int row, int column)
		{
			using (var cells = sheet.Com.Cells.Wrap<Range>())
			{
				return cells.GetCellRange(row, column);
			}
		}

		public static C<Range> GetCells(this C<Worksheet> sheet) => sheet.Com.Cells.Wrap<Range>();

		public static int GetColumnCount(this C<Worksheet> worksheet)
		{
			using (var columns = worksheet.Com.Columns.Wrap<Range>())
			{
				return columns.Com.Count;
			}
		}

		/// <summary>
		/// Equal columns go through the single-column overload; otherwise the two whole columns
		/// serve as the corners of one block.
		/// </summary>
		public static C<Range> GetColumnRange(this C<Worksheet> sheet, int columnLeft, int columnRight)
		{
			if (columnLeft == columnRight)
			{
				return sheet.GetColumnRange(columnLeft);
			}

			using (var columns = sheet.Com.Columns.Wrap<Range>())
			using (var c = new CC())
			{
				return C.Wrap<Range>((Range)sheet.Com.Range[c.Add(columns.Com[columnLeft]), c.Add(columns.Com[columnRight])]);
			}
		}

		public static C<Range> GetColumnRange(this C<Worksheet> sheet, int column)
		{
			using (var columns = sheet.Com.Columns.Wrap<Range>())
			{
				return C.Wrap<Range>((Range)columns.Com[column]);
			}
		}

		/// <summary>
		/// Names shorter than two characters, or holding anything but ASCII letters, are quoted
		/// with inner apostrophes doubled: "Sales" gives Sales!A1, "O'Brien" gives 'O''Brien'!A1.
		/// </summary>
		public static string GetFullAddress(this C<Worksheet> workSheet, string address)
		{
			var sheetName = workSheet.Com.Name;
			if (sheetName.Length<2 || sheetName.Any(i => (i<'A' || i>'Z') && (i<'a' || i>'z')))
			{
				sheetName = "'" + sheetName.Replace("'", "''") + "'";
			}

			return sheetName + "!" + address;
		}

		/// <summary>
		/// The A1 address with the sheet name in front, e.g. 'Q1 Data'!$A$1:$C$5.
		/// </summary>
		public static string GetFullAddress(this C<Range> range, bool rowAbsolute, bool columnAbsolute)
		{
			using (var sheet = range.GetWorkSheet())
			{
				return sheet.GetFullAddress(range.Com.get_Address(rowAbsolute, columnAbsolute));
			}
		}

		public static string GetFullAddress(this C<Range> range, bool absolute)
			=> range.GetFullAddress(absolute, absolute);

		/// <summary>
		/// The used range starts at its own first column, so a used range starting at column 3 and
		/// spanning 4 columns gives 6. This is not always the sheet's column count.
		/// </summary>
		public static int GetLastUsedColumn(this C<Worksheet> nativeSheet)
		{
			using (var usedRange = nativeSheet.Com.UsedRange.Wrap<Range>())
			{
				return usedRange.Com.Column + usedRange.GetColumnCount() - 1;
			}
		}

		/// <summary>
		/// The interop PivotTables collection is 1-based, hence Item(i + 1). The collection is
		/// disposed on return, but each table placed in the list stays open.
		/// </summary>
		public static DisposableList<C<PivotTable>> GetPivotTables(this C<Worksheet> sheet)
		{
			using (var pivotTables = C.Wrap<PivotTables>((PivotTables)((_Worksheet)sheet.Com).PivotTables()))
			{
				var count = pivotTables.Com.Count;
				var list = new DisposableList<C<PivotTable>>(count);

				for (var i = 0; i < count; i++)
				{
					var tablePtr = pivotTables.Com.Item(i + 1);
					list.Add(tablePtr.Wrap<PivotTable>());
				}

				return list;
			}
		}

		public static C<Range> GetRange(this C<Worksheet> sheet, string sheetAddress)
			=> ((_Worksheet)sheet.Com).Range[sheetAddress]
				.Wrap<Range>();

		public static C<Range> GetRange(this C<Worksheet> sheet, int row, int column)
		{
			using (var cells = sheet.Com.Cells.Wrap<Range>())
			{
				return C.Wrap<Range>((Range)cells.Com[row, column]);
			}
		}

		/// <summary>
		/// Takes the two corner cells from Cells and asks the sheet for the rectangle spanning
		/// them.
		/// </summary>
		public static C<Range> GetRange(this C<Worksheet> sheet, int startRow, int startColumn, int endRow, int endColumn)
		{
			using (var c = new CC())
			using (var cells = sheet.Com.Cells.Wrap<Range>())
			{
				return C.Wrap<Range>((Range)sheet.Com.Range[c.Add(cells.Com[startRow, startColumn]), c.Add(cells.Com[endRow, endColumn])]);
			}
		}

		public static int GetRowCount(this C<Worksheet> worksheet)
		{
			using (var rows = worksheet.Com.Rows.Wrap<Range>())
			{
				return rows.Com.Count;
			}
		}

		public static C<Range> GetRowRange(this C<Worksheet> sheet, int row)
		{
			using (var rows = sheet.Com.Rows.Wrap<Range>())
			{
				return C.Wrap<Range>((Range)rows.Com[row]);
			}
		}

		public static C<Range> GetRowRange(this C<Worksheet> sheet, int startRow, int endRow)
		{
			if (startRow == endRow)
			{
				return sheet.GetRowRange(startRow);
			}

			using (var rows = sheet.Com.Rows.Wrap<Range>())
			using (var c = new CC())
			{
				return C.Wrap<Range>((Range)sheet.Com.Range[c.Add(rows.Com[startRow]), c.Add(rows.Com[endRow])]);
			}
		}

		public static C<Range> GetUsedRange(this C<Worksheet> sheet) => sheet.Com.UsedRange.Wrap<Range>();

		/// <summary>
		/// Returns the raw Value of one cell, so the result is a scalar or null rather than an
		/// array.
		/// </summary>
		public static object GetValue(this C<Worksheet> sheet, int row, int column)
		{
			using (var range = sheet.GetRange(row, column))
			{
				return range.Com.Value;
			}
		}

		/// <summary>
		/// Excel gives a scalar for a one-cell Value and a 1-based object[,] for larger blocks. The
		/// one-cell case is therefore wrapped so both paths return an array.
		/// </summary>
		public static object[,] GetValueArray(this C<Worksheet> sheet, int startRow, int startColumn, int endRow, int endColumn)
		{
			if (startRow == endRow && startColumn == endColumn)
			{
				using (var range = sheet.GetRange(startRow, startColumn))
				{
					return GetSingleItemValueArray(range.Com.Value);
				}
			}
			else
			{
				using (var range = sheet.GetRange(startRow, startColumn, endRow, endColumn))
				{
					return (object[,])range.Com.Value;
				}
			}
		}

		/// <summary>
		/// Same rule as the coordinate overload, with the single-cell case taken from the range's
		/// own row and column counts.
		/// </summary>
		public static object[,] GetValueArray(this C<Range> range)
		{
			if (range.GetRowCount() == 1 && range.GetColumnCount() == 1)
			{
				return GetSingleItemValueArray(range.Com.Value);
			}
			else
			{
				return (object[,])range.Com.Value;
			}
		}

		public static C<Workbook> GetWorkbook(this C<Worksheet> sheet)
		{
			// Parent is typed as object, so it is read dynamically; for a worksheet it is the
			// workbook that holds it.
			dynamic native = sheet.Com.Parent;
			return C.Wrap<Workbook>(native);
		}

		/// <summary>
		/// The target size comes from the array, e.g. a 3x2 array written at row 5, column 2 fills
		/// rows 5 to 7 and columns 2 to 3.
		/// </summary>
		public static void SetValues(this C<Worksheet> sheet, int row, int column, object[,] values)
		{
			var rowCount = values.GetLength(0);
			var columnCount = values.GetLength(1);
			using (var range = sheet.GetRange(row, column, row + rowCount - 1, column + columnCount - 1))
			{
				range.Com.Value = values;
			}
		}

		/// <summary>
		/// Lower bounds of 1 match the arrays Excel returns, so callers can index [1, 1] whatever
		/// the range size.
		/// </summary>
		private static object[,] GetSingleItemValueArray(object value)
		{
			var values = (object[,])Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
			values[1, 1] = value;
			return values;
		}
	}
}
