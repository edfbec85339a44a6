/*
 * Extension methods on wrapped Excel ranges for comparing, measuring, slicing and locating them.
 * Row and column counts come from the range's Rows and Columns collections, and the last row or
 * column is the first index plus that count minus one. Single-row and single-column slices are
 * built by offsetting the range and then resizing it to one row or column. IntersectsWith turns
 * both ranges into inclusive row and column bounds and checks that they overlap on both axes.
 */
using System;
using Jalrator.Profit.Office.Client;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
	internal static class RangeExtensions
	{
		/// <summary>
		/// Two ranges are equal only when they have the same sheet index, first column, column
		/// count, first row and row count; the checks stop at the first mismatch.
		/// </summary>
		public static bool EqualsRange(this C<Range> rangeA, C<Range> rangeB)
		{
			using (var c = new CC())
			{
				return c.Add(rangeA.Com.Worksheet).Index == c.Add(rangeB.Com.Worksheet).Index &&
					rangeA.Com.Column == rangeB.Com.Column &&
					GetColumnCount(rangeA) == GetColumnCount(rangeB) &&
					rangeA.Com.Row == rangeB.Com.Row &&
					GetRowCount(rangeA) == GetRowCount(rangeB);
			}
		}

		public static C<Range> GetCellRange(this C<Range> range, int row, int column)
		{
			return C.Wrap((Range)range.Com[row, column]);
		}

		public static int GetColumnCount(this C<Range> range)
		{
			using (C<Range> columns = C.Wrap(range.Com.Columns))
				return columns.Com.Count;
		}

		/// <summary>
		/// The column argument is 1-based, so column 1 offsets by 0; for B2:D5 and column 3 the
		/// result is D2:D5, and Type.Missing keeps the row offset and row count.
		/// </summary>
		public static C<Range> GetColumnRange(this C<Range> range, int column)
		{
			using (C<Range> offset = C.Wrap(range.Com.get_Offset(Type.Missing, column - 1)))
				return C.Wrap(offset.Com.get_Resize(Type.Missing, 1));
		}

		public static C<Range> GetCurrentRegion(this C<Range> range)
		{
			return C.Wrap(range.Com.CurrentRegion);
		}

		/// <summary>
		/// Blank cells are counted with the application's CountBlank worksheet function, and its
		/// result is cast to int.
		/// </summary>
		public static int GetEmptyCount(this C<Range> range)
		{
			using (var c = new CC())
			{
				return (int)c.Add(Globals.ThisAddIn.Application.WorksheetFunction).CountBlank(range.Com);
			}
		}

		/// <summary>
		/// The top-left cell is fetched again from the sheet by the range's first row and column,
		/// not by indexing into the range.
		/// </summary>
		public static C<Range> GetFirstCellRange(this C<Range> range)
		{
			using (C<Worksheet> workSheet = GetWorkSheet(range))
				return WorksheetExtensions.GetRange(workSheet, range.Com.Row, range.Com.Column);
		}

		/// <summary>
		/// For example, a range that starts at column 3 and has 4 columns ends at column 3 + 4 - 1
		/// = 6.
		/// </summary>
		public static int GetLastColumn(this C<Range> range)
		{
			return range.Com.Column + GetColumnCount(range) - 1;
		}

		public static int GetLastRow(this C<Range> range)
		{
			return range.Com.Row + GetRowCount(range) - 1;
		}

		/// <summary>
		/// GetRowRange is 1-based, so passing the row count selects the bottom row.
		/// </summary>
		public static C<Range> GetLastRowRange(this C<Range> range)
		{
			return GetRowRange(range, GetRowCount(range));
		}

		public static C<Range> GetOffset(this C<Range> range, int rowOffset, int columnOffset)
		{
			return C.Wrap(range.Com.get_Offset(rowOffset, columnOffset));
		}

		public static int GetRowCount(this C<Range> range)
		{
			using (C<Range> rows = C.Wrap(range.Com.Rows))
				return rows.Com.Count;
		}

		public static C<Range> GetRowRange(this C<Range> range, int row)
		{
			using (C<Range> offset = C.Wrap(range.Com.get_Offset(row - 1, Type.Missing)))
				return C.Wrap(offset.Com.get_Resize(1, Type.Missing));
		}

		public static C<Workbook> GetWorkbook(this C<Range> range)
		{
			using (C<Worksheet> workSheet = GetWorkSheet(range))
				return C.Wrap((Workbook)workSheet.Com.Parent);
		}

		public static C<Worksheet> GetWorkSheet(this C<Range> range)
		{
			return C.Wrap(range.Com.Worksheet);
		}

		public static bool IntersectsWith(this C<Range> range, C<Range> checkRange)
		{
			return new RangeRect(checkRange).IntersectsWith(new RangeRect(range));
		}

		/// <summary>
		/// The text format "@" is set before the value so that Excel keeps the string as text.
		/// </summary>
		public static void SetText(this C<Range> range, string text)
		{
			range.Com.NumberFormat = "@";
			range.Com.Value = text;
		}

		/// <summary>
		/// Inclusive sheet bounds of a range, used only for the overlap test.
		/// </summary>
		private class RangeRect
		{
			public RangeRect(C<Range> range)
			{
				Left = range.Com.Column;
				Right = Left + range.Com.Columns.Count - 1;
				Top = range.Com.Row;
				Bottom = Top + range.Com.Rows.Count - 1;
			}

			/// <summary>
			/// Each axis overlaps when each interval starts no later than the other ends, so
			/// touching edges count: columns 1-3 and 3-5 intersect.
			/// </summary>
			public bool IntersectsWith(RangeRect other)
			{
				return other.Left <= Right && other.Right >= Left &&
					other.Top <= Bottom && other.Bottom >= Top;
			}

			private int Bottom { get; set; }
			private int Left { get; set; }
			private int Right { get; set; }
			private int Top { get; set; }
		}
	}
}
