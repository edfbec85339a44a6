// Stand-in for the Office host API: Excel's Range and Interior (Microsoft.Office.Interop.Excel).
// A range is a rectangle of cells on a worksheet (its Rows and Columns count and index by row or
// column); it reads and writes the sheet's cells. Formulas are kept as text and not calculated;
// FillDown and FillUp move their relative A1 references as Excel does. A range is live: when rows
// or columns are inserted or deleted it moves and resizes with its cells, and so do the A1
// references in formulas and defined names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    internal enum RangeMode
    {
        Cells,
        Rows,
        Columns
    }

    public class Range
    {
        /// <summary>
        /// Above this many cells a format is only set on the cells that exist, so that whole
        /// columns or rows do not fill the sheet.
        /// </summary>
        private const long MaxFormattedCells = 1000000;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2, RangeMode mode = RangeMode.Cells)
        {
            if (row1 < 1 || column1 < 1 || row2 > Worksheet.MaxRows || column2 > Worksheet.MaxColumns || row2 < row1 || column2 < column1)
            {
                throw new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC (range outside the sheet)");
            }

            Sheet = sheet;
            Row1 = row1;
            Column1 = column1;
            Row2 = row2;
            Column2 = column2;
            Mode = mode;
            sheet.Track(this);
        }

        public Range Cells
        {
            get { return new Range(Sheet, Row1, Column1, Row2, Column2); }
        }

        public int Column
        {
            get { return Column1; }
        }

        public Range Columns
        {
            get { return new Range(Sheet, Row1, Column1, Row2, Column2, RangeMode.Columns); }
        }

        public int Count
        {
            get
            {
                switch (Mode)
                {
                    case RangeMode.Rows:
                        return RowCount;
                    case RangeMode.Columns:
                        return ColumnCount;
                    default:
                        // Where the count does not fit an int, Excel raises an overflow error and
                        // CountLarge gives the full number; this stub returns int.MaxValue
                        // instead.
                        return (int)Math.Min(CellCount, int.MaxValue);
                }
            }
        }

        /// <summary>
        /// The block of non-empty cells around this range, bounded by empty rows and columns.
        /// </summary>
        public Range CurrentRegion
        {
            get
            {
                int row1 = Row1, column1 = Column1, row2 = Row2, column2 = Column2;
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    foreach (var key in Sheet.CellMap.Where(i => !i.Value.IsEmpty).Select(i => i.Key))
                    {
                        if (key.Row >= row1 - 1 && key.Row <= row2 + 1 && key.Column >= column1 - 1 && key.Column <= column2 + 1
                            && (key.Row < row1 || key.Row > row2 || key.Column < column1 || key.Column > column2))
                        {
                            row1 = Math.Min(row1, key.Row);
                            row2 = Math.Max(row2, key.Row);
                            column1 = Math.Min(column1, key.Column);
                            column2 = Math.Max(column2, key.Column);
                            grown = true;
                        }
                    }
                }

                return new Range(Sheet, row1, column1, row2, column2);
            }
        }

        /// <summary>
        /// A1-style text of a cell: its formula, or its value as text; a block gives an array.
        /// </summary>
        public object Formula
        {
            get { return Read(cell => cell == null ? string.Empty : cell.Formula ?? ToFormulaText(cell.Value)); }
            set { Write(value, true); }
        }

        public object HorizontalAlignment
        {
            get { return ReadFormat(cell => cell.HorizontalAlignment); }
            set { WriteFormat(cell => cell.HorizontalAlignment = Convert.ToInt32(value)); }
        }

        public Interior Interior
        {
            get { return new Interior(this); }
        }

        public object NumberFormat
        {
            get { return ReadFormat(cell => cell.NumberFormat); }
            set { WriteFormat(cell => cell.NumberFormat = value is string text && text.Length == 0 ? "General" : value); }
        }

        public object Parent
        {
            get { return Sheet; }
        }

        public int Row
        {
            get { return Row1; }
        }

        public Range Rows
        {
            get { return new Range(Sheet, Row1, Column1, Row2, Column2, RangeMode.Rows); }
        }

        /// <summary>
        /// The text a cell shows; formulas are not calculated and show no text. A block whose
        /// cells show different texts gives null.
        /// </summary>
        public object Text
        {
            get
            {
                string[] texts = Positions().Select(i => DisplayText(Sheet.GetCell(i.Row, i.Column))).Distinct().ToArray();
                return texts.Length == 1 ? texts[0] : null;
            }
        }

        /// <summary>
        /// A cell's value (null when empty); a block gives a 1-based object[,]. Setting a string
        /// that starts with '=' sets a formula; an array fills the block from its top-left cell.
        /// </summary>
        public object Value
        {
            // A formula cell reads as null in this stub, where Excel gives the result it
            // calculated; Value2 does the same.
            get { return Read(cell => cell?.Formula == null ? cell?.Value : null); }
            set { Write(value, false); }
        }

        /// <summary>
        /// As Value, with dates as serial numbers.
        /// </summary>
        public object Value2
        {
            get { return Read(cell => cell?.Formula == null ? (cell?.Value is DateTime date ? date.ToOADate() : cell?.Value) : null); }
            set { Write(value, false); }
        }

        public Worksheet Worksheet
        {
            get { return Sheet; }
        }

        internal int Column1 { get; private set; }

        internal int Column2 { get; private set; }

        internal RangeMode Mode { get; private set; }

        internal int Row1 { get; private set; }

        internal int Row2 { get; private set; }

        /// <summary>
        /// Moves this range with inserted (count &gt; 0, at row or column 'at') or deleted
        /// (count &lt; 0, from 'at' on) rows or columns when it lies within the shifted cells'
        /// span [from, to] across; whole rows or columns keep their extent. A range whose cells were
        /// all deleted stays where it was.
        /// </summary>
        internal void Shift(bool rows, int at, int count, int from, int to)
        {
            if (rows && (Row1 == 1 && Row2 == Worksheet.MaxRows || Column1 < from || Column2 > to))
            {
                return;
            }

            if (!rows && (Column1 == 1 && Column2 == Worksheet.MaxColumns || Row1 < from || Row2 > to))
            {
                return;
            }

            int first = rows ? Row1 : Column1, last = rows ? Row2 : Column2;
            if (A1.ShiftSpan(ref first, ref last, at, count, rows ? Worksheet.MaxRows : Worksheet.MaxColumns))
            {
                if (rows)
                {
                    Row1 = first;
                    Row2 = last;
                }
                else
                {
                    Column1 = first;
                    Column2 = last;
                }
            }
        }

        internal Worksheet Sheet { get; private set; }

        private long CellCount
        {
            get { return (long)RowCount * ColumnCount; }
        }

        private int ColumnCount
        {
            get { return Column2 - Column1 + 1; }
        }

        private bool IsWholeColumns
        {
            get { return Row1 == 1 && Row2 == Worksheet.MaxRows; }
        }

        private bool IsWholeRows
        {
            get { return Column1 == 1 && Column2 == Worksheet.MaxColumns; }
        }

        private int RowCount
        {
            get { return Row2 - Row1 + 1; }
        }

        /// <summary>
        /// Cells: [row, column] relative to the top-left cell, or [n] counting along the rows.
        /// Rows and Columns: [n] is the n-th row or column.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int index = Convert.ToInt32(RowIndex);
                if (Workbook.IsSet(ColumnIndex))
                {
                    int row = Row1 + index - 1;
                    int column = Column1 + Convert.ToInt32(ColumnIndex) - 1;
                    return new Range(Sheet, row, column, row, column);
                }

                switch (Mode)
                {
                    case RangeMode.Rows:
                        return new Range(Sheet, Row1 + index - 1, Column1, Row1 + index - 1, Column2);
                    case RangeMode.Columns:
                        return new Range(Sheet, Row1, Column1 + index - 1, Row2, Column1 + index - 1);
                    default:
                        int cellRow = Row1 + (index - 1) / ColumnCount;
                        int cellColumn = Column1 + (index - 1) % ColumnCount;
                        return new Range(Sheet, cellRow, cellColumn, cellRow, cellColumn);
                }
            }
        }

        public object AutoFit()
        {
            // Column widths are not modelled by the stand-in.
            return true;
        }

        public object Clear()
        {
            foreach (var key in ExistingKeys())
            {
                Sheet.CellMap.Remove(key);
            }

            Sheet.Workbook.Changed(Sheet, this);
            return true;
        }

        /// <summary>
        /// Removes the cells and moves the cells below up (or those to the right to the left).
        /// </summary>
        public object Delete(object Shift = null)
        {
            bool up = Workbook.IsSet(Shift)
                ? (XlDeleteShiftDirection)Convert.ToInt32(Shift) == XlDeleteShiftDirection.xlShiftUp
                : !IsWholeColumns || IsWholeRows;
            foreach (var key in ExistingKeys())
            {
                Sheet.CellMap.Remove(key);
            }

            if (up)
            {
                MoveCells(key => key.Column >= Column1 && key.Column <= Column2 && key.Row > Row2, -RowCount, 0);
                Sheet.Shift(true, Row1, -RowCount, Column1, Column2);
            }
            else
            {
                MoveCells(key => key.Row >= Row1 && key.Row <= Row2 && key.Column > Column2, 0, -ColumnCount);
                Sheet.Shift(false, Column1, -ColumnCount, Row1, Row2);
            }

            Sheet.Workbook.Changed(Sheet, this);
            return true;
        }

        public object FillDown()
        {
            return Fill(Row1);
        }

        public object FillUp()
        {
            return Fill(Row2);
        }

        /// <summary>
        /// The next (or previous) cell after After in row or column order whose formula or value
        /// matches What ('*' matches any non-empty cell), wrapping around; null when none matches.
        /// </summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null,
            object SearchFormat = null)
        {
            // LookIn, LookAt, MatchByte and SearchFormat are ignored: IsMatch compares the whole
            // cell text and takes '*' only as the whole pattern, whereas Excel also finds parts of
            // a cell with LookAt xlPart and reads '*' and '?' as wildcards anywhere in What.
            string what = Convert.ToString(What);
            bool matchCase = Workbook.IsSet(MatchCase) && Convert.ToBoolean(MatchCase);
            bool byColumns = Workbook.IsSet(SearchOrder) && (XlSearchOrder)Convert.ToInt32(SearchOrder) == XlSearchOrder.xlByColumns;
            Func<(int Row, int Column), long> order = key => byColumns
                ? (long)key.Column * (Worksheet.MaxRows + 1) + key.Row
                : (long)key.Row * (Worksheet.MaxColumns + 1) + key.Column;

            var after = After as Range ?? new Range(Sheet, Row1, Column1, Row1, Column1);
            long afterKey = order((after.Row1, after.Column1));

            var found = ExistingKeys()
                .Where(key => IsMatch(Sheet.GetCell(key.Row, key.Column), what, matchCase))
                .OrderBy(order)
                .ToArray();
            if (found.Length == 0)
            {
                return null;
            }

            var hit = SearchDirection == XlSearchDirection.xlPrevious
                ? found.Where(key => order(key) < afterKey).DefaultIfEmpty(found[found.Length - 1]).Last()
                : found.Where(key => order(key) > afterKey).DefaultIfEmpty(found[0]).First();
            return new Range(Sheet, hit.Row, hit.Column, hit.Row, hit.Column);
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            bool rowAbsolute = !Workbook.IsSet(RowAbsolute) || Convert.ToBoolean(RowAbsolute);
            bool columnAbsolute = !Workbook.IsSet(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute);
            string address = ReferenceStyle == XlReferenceStyle.xlR1C1
                ? GetAddressR1C1(rowAbsolute, columnAbsolute, RelativeTo as Range)
                : GetAddressA1(rowAbsolute, columnAbsolute);

            if (Workbook.IsSet(External) && Convert.ToBoolean(External))
            {
                address = "[" + Sheet.Workbook.Name + "]" + Sheet.Name + "!" + address;
                if (Sheet.Name.Any(i => !char.IsLetterOrDigit(i)) || Sheet.Workbook.Name.Any(i => !char.IsLetterOrDigit(i) && i != '.'))
                {
                    address = "'" + address.Substring(0, address.IndexOf('!')).Replace("'", "''") + "'" + address.Substring(address.IndexOf('!'));
                }
            }

            return address;
        }

        /// <summary>
        /// The stand-in's language is English, so the local address is the same as get_Address.
        /// </summary>
        public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            return get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
        }

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int rows = Workbook.IsSet(RowOffset) ? Convert.ToInt32(RowOffset) : 0;
            int columns = Workbook.IsSet(ColumnOffset) ? Convert.ToInt32(ColumnOffset) : 0;
            return new Range(Sheet, Row1 + rows, Column1 + columns, Row2 + rows, Column2 + columns);
        }

        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            int rows = Workbook.IsSet(RowSize) ? Convert.ToInt32(RowSize) : RowCount;
            int columns = Workbook.IsSet(ColumnSize) ? Convert.ToInt32(ColumnSize) : ColumnCount;
            return new Range(Sheet, Row1, Column1, Row1 + rows - 1, Column1 + columns - 1);
        }

        /// <summary>
        /// Moves the cells from here down (or to the right) and inserts empty cells with the
        /// format of the row above or, with xlFormatFromRightOrBelow, of the row below.
        /// </summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            bool down = Workbook.IsSet(Shift)
                ? (XlInsertShiftDirection)Convert.ToInt32(Shift) == XlInsertShiftDirection.xlShiftDown
                : !IsWholeColumns || IsWholeRows;
            bool fromBelow = Workbook.IsSet(CopyOrigin) && (XlInsertFormatOrigin)Convert.ToInt32(CopyOrigin) == XlInsertFormatOrigin.xlFormatFromRightOrBelow;

            int row1 = Row1, column1 = Column1, rowCount = RowCount, columnCount = ColumnCount;
            if (down)
            {
                MoveCells(key => key.Column >= Column1 && key.Column <= Column2 && key.Row >= Row1, RowCount, 0);
                Sheet.Shift(true, row1, rowCount, Column1, Column2);
                int formatRow = fromBelow ? row1 + rowCount : row1 - 1;
                foreach (var source in Sheet.CellMap.Where(i => i.Key.Row == formatRow && i.Key.Column >= Column1 && i.Key.Column <= Column2).ToArray())
                {
                    for (int row = row1; row < row1 + rowCount; row++)
                    {
                        var cell = new Cell();
                        cell.CopyFormat(source.Value);
                        Sheet.SetCell(row, source.Key.Column, cell);
                    }
                }
            }
            else
            {
                MoveCells(key => key.Row >= Row1 && key.Row <= Row2 && key.Column >= Column1, 0, ColumnCount);
                Sheet.Shift(false, column1, columnCount, Row1, Row2);
                int formatColumn = fromBelow ? column1 + columnCount : column1 - 1;
                foreach (var source in Sheet.CellMap.Where(i => i.Key.Column == formatColumn && i.Key.Row >= Row1 && i.Key.Row <= Row2).ToArray())
                {
                    for (int column = column1; column < column1 + columnCount; column++)
                    {
                        var cell = new Cell();
                        cell.CopyFormat(source.Value);
                        Sheet.SetCell(source.Key.Row, column, cell);
                    }
                }
            }

            Sheet.Workbook.Changed(Sheet, this);
            return true;
        }

        /// <summary>
        /// Sorts the rows of the range (Orientation xlSortColumns) on up to three key columns;
        /// numbers come before texts, empty cells always last.
        /// </summary>
        public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
            XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
            XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
            XlSortOrientation Orientation = XlSortOrientation.xlSortColumns, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
            XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
            XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal)
        {
            if (Orientation != XlSortOrientation.xlSortColumns)
            {
                throw new NotSupportedException("The stand-in sorts rows only (xlSortColumns).");
            }

            var keys = new[] { Tuple.Create(Key1, Order1), Tuple.Create(Key2, Order2), Tuple.Create(Key3, Order3) }
                .Where(i => i.Item1 is Range)
                .Select(i => Tuple.Create(((Range)i.Item1).Column1, i.Item2))
                .ToArray();
            // xlGuess is treated here as no header, while Excel guesses from the first row whether
            // it is one. Type, OrderCustom, MatchCase, SortMethod and the DataOption arguments are
            // ignored, so texts always compare without case.
            int firstRow = Header == XlYesNoGuess.xlYes ? Row1 + 1 : Row1;

            var rows = Enumerable.Range(firstRow, Row2 - firstRow + 1)
                .Select(row => Enumerable.Range(Column1, ColumnCount).Select(column => Sheet.GetCell(row, column)).ToArray())
                .ToList();
            IOrderedEnumerable<Cell[]> sorted = null;
            foreach (var key in keys)
            {
                int index = key.Item1 - Column1;
                Func<Cell[], int> blank = row => row[index] == null || row[index].Value == null ? 1 : 0;
                Func<Cell[], object> value = row => row[index]?.Value;
                var comparer = new SortComparer();
                sorted = sorted == null ? rows.OrderBy(blank) : sorted.ThenBy(blank);
                sorted = key.Item2 == XlSortOrder.xlDescending ? sorted.ThenByDescending(value, comparer) : sorted.ThenBy(value, comparer);
            }

            if (sorted != null)
            {
                var result = sorted.ToArray();
                for (int row = 0; row < result.Length; row++)
                {
                    for (int column = 0; column < ColumnCount; column++)
                    {
                        Sheet.SetCell(firstRow + row, Column1 + column, result[row][column]);
                    }
                }

                Sheet.Workbook.Changed(Sheet, this);
            }

            return true;
        }

        internal double CountBlankCells()
        {
            return CellCount - ExistingKeys().Count(key =>
            {
                Cell cell = Sheet.GetCell(key.Row, key.Column);
                return cell.Formula != null || (cell.Value != null && !"".Equals(cell.Value));
            });
        }

        internal static string ColumnName(int column)
        {
            var name = new StringBuilder();
            for (; column > 0; column = (column - 1) / 26)
            {
                name.Insert(0, (char)('A' + (column - 1) % 26));
            }

            return name.ToString();
        }

        private static string DisplayText(Cell cell)
        {
            if (cell == null || cell.Formula != null || cell.Value == null)
            {
                return string.Empty;
            }

            string format = cell.NumberFormat as string;
            switch (cell.Value)
            {
                // A number format with any letter in it, such as a date format, is not applied
                // here and the plain number is shown, and dates below use the culture's default
                // pattern; Excel shows each value by the cell's number format.
                case double number when format != null && format != "General" && format != "@" && !format.Any(char.IsLetter):
                    return number.ToString(format, CultureInfo.CurrentCulture);
                case DateTime date:
                    return date.ToString(CultureInfo.CurrentCulture);
                case bool flag:
                    return flag ? "TRUE" : "FALSE";
                default:
                    return Convert.ToString(cell.Value, CultureInfo.CurrentCulture);
            }
        }

        private static bool IsMatch(Cell cell, string what, bool matchCase)
        {
            if (cell == null || cell.IsEmpty)
            {
                return false;
            }

            if (what == "*")
            {
                return true;
            }

            string text = cell.Formula ?? ToFormulaText(cell.Value);
            return string.Equals(text, what, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        private static string ToFormulaText(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case double number:
                    return number.ToString("R", CultureInfo.InvariantCulture);
                case bool flag:
                    return flag ? "TRUE" : "FALSE";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Numbers are stored as double; a text that reads as a number becomes one unless the
        /// cell is formatted as text (@), as when typed into Excel.
        /// </summary>
        private static object ToCellValue(object value, Cell cell)
        {
            switch (value)
            {
                // Only numbers are read from text here; Excel also turns text such as TRUE, a date
                // or a percentage into a boolean, date or number.
                case string text when !"@".Equals(cell.NumberFormat) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number):
                    return number;
                case string text when text.Length == 0:
                    return null;
                case int _:
                case long _:
                case short _:
                case byte _:
                case float _:
                case decimal _:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }

        private IEnumerable<(int Row, int Column)> ExistingKeys()
        {
            return Sheet.CellMap.Keys
                .Where(key => key.Row >= Row1 && key.Row <= Row2 && key.Column >= Column1 && key.Column <= Column2)
                .ToArray();
        }

        private object Fill(int sourceRow)
        {
            for (int column = Column1; column <= Column2; column++)
            {
                Cell source = Sheet.GetCell(sourceRow, column);
                for (int row = Row1; row <= Row2; row++)
                {
                    if (row == sourceRow)
                    {
                        continue;
                    }

                    Cell cell = source?.Clone();
                    if (cell?.Formula != null)
                    {
                        cell.Formula = A1.ShiftFormula(cell.Formula, row - sourceRow, 0);
                    }

                    Sheet.SetCell(row, column, cell);
                }
            }

            Sheet.Workbook.Changed(Sheet, this);
            return true;
        }

        private string GetAddressA1(bool rowAbsolute, bool columnAbsolute)
        {
            string rowPrefix = rowAbsolute ? "$" : string.Empty;
            string columnPrefix = columnAbsolute ? "$" : string.Empty;
            if (IsWholeColumns && !IsWholeRows)
            {
                return columnPrefix + ColumnName(Column1) + ":" + columnPrefix + ColumnName(Column2);
            }

            if (IsWholeRows && !IsWholeColumns)
            {
                return rowPrefix + Row1 + ":" + rowPrefix + Row2;
            }

            string first = columnPrefix + ColumnName(Column1) + rowPrefix + Row1;
            if (Row1 == Row2 && Column1 == Column2)
            {
                return first;
            }

            return first + ":" + columnPrefix + ColumnName(Column2) + rowPrefix + Row2;
        }

        private string GetAddressR1C1(bool rowAbsolute, bool columnAbsolute, Range relativeTo)
        {
            int baseRow = relativeTo?.Row1 ?? 1;
            int baseColumn = relativeTo?.Column1 ?? 1;
            Func<int, string> row = value => "R" + (rowAbsolute ? value.ToString() : value == baseRow ? string.Empty : "[" + (value - baseRow) + "]");
            Func<int, string> column = value => "C" + (columnAbsolute ? value.ToString() : value == baseColumn ? string.Empty : "[" + (value - baseColumn) + "]");
            if (IsWholeColumns && !IsWholeRows)
            {
                return column(Column1) + ":" + column(Column2);
            }

            if (IsWholeRows && !IsWholeColumns)
            {
                return row(Row1) + ":" + row(Row2);
            }

            string first = row(Row1) + column(Column1);
            return Row1 == Row2 && Column1 == Column2 ? first : first + ":" + row(Row2) + column(Column2);
        }

        private void MoveCells(Func<(int Row, int Column), bool> select, int rows, int columns)
        {
            var moved = Sheet.CellMap.Where(i => select(i.Key)).ToArray();
            foreach (var item in moved)
            {
                Sheet.CellMap.Remove(item.Key);
            }

            foreach (var item in moved)
            {
                int row = item.Key.Row + rows;
                int column = item.Key.Column + columns;
                // A cell pushed past the sheet's edge by an insert is dropped in this stub; Excel
                // refuses such an insert with an error when the cells it would push off are not
                // empty.
                if (row >= 1 && row <= Worksheet.MaxRows && column >= 1 && column <= Worksheet.MaxColumns)
                {
                    Sheet.CellMap[(row, column)] = item.Value;
                }
            }
        }

        private IEnumerable<(int Row, int Column)> Positions()
        {
            for (int row = Row1; row <= Row2; row++)
            {
                for (int column = Column1; column <= Column2; column++)
                {
                    yield return (row, column);
                }
            }
        }

        private object Read(Func<Cell, object> read)
        {
            if (Row1 == Row2 && Column1 == Column2)
            {
                return read(Sheet.GetCell(Row1, Column1));
            }

            var values = (object[,])Array.CreateInstance(typeof(object), new[] { RowCount, ColumnCount }, new[] { 1, 1 });
            for (int row = 0; row < RowCount; row++)
            {
                for (int column = 0; column < ColumnCount; column++)
                {
                    values[row + 1, column + 1] = read(Sheet.GetCell(Row1 + row, Column1 + column));
                }
            }

            return values;
        }

        /// <summary>
        /// A format read over several cells gives null when they differ.
        /// </summary>
        internal object ReadFormat(Func<Cell, object> read)
        {
            var empty = new Cell();
            // Only the first 100000 cells are compared, so a format that differs further on is not
            // seen; Excel reads the whole range.
            object[] formats = Positions().Take(100000).Select(i => read(Sheet.GetCell(i.Row, i.Column) ?? empty)).Distinct().ToArray();
            return formats.Length == 1 ? formats[0] : null;
        }

        private void Write(object value, bool isFormula)
        {
            // A one-dimensional array is not spread here: it takes the else branch and is stored
            // whole in each cell, where Excel writes its items into the columns of each row.
            if (value is Array array && array.Rank == 2)
            {
                int lower0 = array.GetLowerBound(0), lower1 = array.GetLowerBound(1);
                for (int row = 0; row < RowCount; row++)
                {
                    for (int column = 0; column < ColumnCount; column++)
                    {
                        // Cells outside the array's bounds are emptied here; Excel writes #N/A
                        // into them.
                        object item = row < array.GetLength(0) && column < array.GetLength(1) ? array.GetValue(lower0 + row, lower1 + column) : null;
                        WriteCell(Row1 + row, Column1 + column, item);
                    }
                }
            }
            else
            {
                foreach (var position in Positions())
                {
                    WriteCell(position.Row, position.Column, value);
                }
            }

            Sheet.Workbook.Changed(Sheet, this);
        }

        private void WriteCell(int row, int column, object value)
        {
            Cell cell = Sheet.GetOrAddCell(row, column);
            if (value is string text && text.StartsWith("=") && text.Length > 1)
            {
                cell.Formula = text;
                cell.Value = null;
            }
            else
            {
                cell.Formula = null;
                cell.Value = value is System.Reflection.Missing ? null : ToCellValue(value, cell);
            }

            Sheet.SetCell(row, column, cell);
        }

        internal void WriteFormat(Action<Cell> write)
        {
            IEnumerable<(int Row, int Column)> positions = CellCount > MaxFormattedCells ? ExistingKeys() : Positions();
            foreach (var position in positions.ToArray())
            {
                Cell cell = Sheet.GetOrAddCell(position.Row, position.Column);
                write(cell);
                Sheet.SetCell(position.Row, position.Column, cell);
            }

            Sheet.Workbook.Saved = false;
        }

        private class SortComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                int rankX = Rank(x), rankY = Rank(y);
                if (rankX != rankY)
                {
                    return rankX.CompareTo(rankY);
                }

                if (x is string a)
                {
                    return string.Compare(a, (string)y, StringComparison.CurrentCultureIgnoreCase);
                }

                return Comparer<object>.Default.Compare(x, y);
            }

            private static int Rank(object value)
            {
                return value is string ? 1 : value is bool ? 2 : 0;
            }
        }
    }

    /// <summary>
    /// The fill of a range's cells.
    /// </summary>
    public class Interior
    {
        private readonly Range _range;

        internal Interior(Range range)
        {
            _range = range;
        }

        public object Color
        {
            get { return _range.ReadFormat(cell => cell.Color); }
            set { _range.WriteFormat(cell => cell.Color = Convert.ToInt32(value)); }
        }

        public object Pattern
        {
            get { return _range.ReadFormat(cell => cell.Pattern); }
            set { _range.WriteFormat(cell => cell.Pattern = Convert.ToInt32(value)); }
        }
    }

    /// <summary>
    /// A1 addresses: parsing and moving the relative references in formulas.
    /// </summary>
    internal static class A1
    {
        private static readonly Regex _reference = new Regex(@"(?<![A-Za-z0-9_.$])(\$?)([A-Za-z]{1,3})(\$?)(\d{1,7})(?![A-Za-z0-9_(])");

        /// <summary>
        /// An A1 cell or block reference with an optional sheet name: Data!$B$2:D10, 'My data'!B2.
        /// </summary>
        private static readonly Regex _sheetReference = new Regex(
            @"(?<![A-Za-z0-9_.$'])(?:(?<sheet>'(?:[^']|'')+'|[A-Za-z0-9_.]+)!)?(?<c1>\$?[A-Za-z]{1,3})(?<r1>\$?\d{1,7})(?::(?<c2>\$?[A-Za-z]{1,3})(?<r2>\$?\d{1,7}))?(?![A-Za-z0-9_(!])");

        /// <summary>
        /// References to a deleted sheet become #REF!, as Excel writes them: Data!A1:C5 gives
        /// #REF!A1:C5.
        /// </summary>
        public static string RemoveSheetReferences(string formula, string sheetName)
        {
            string[] parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = _sheetReference.Replace(parts[i], match =>
                {
                    var sheet = match.Groups["sheet"];
                    string name = sheet.Success && sheet.Value.StartsWith("'") ? sheet.Value.Substring(1, sheet.Value.Length - 2).Replace("''", "'") : sheet.Value;
                    return sheet.Success && string.Equals(name, sheetName, StringComparison.OrdinalIgnoreCase)
                        ? "#REF" + match.Value.Substring(sheet.Length)
                        : match.Value;
                });
            }

            return string.Join("\"", parts);
        }

        /// <summary>
        /// Moves a span [first, last] for count rows or columns inserted at 'at' (count &gt; 0) or
        /// deleted from 'at' on (count &lt; 0); false when the whole span was deleted.
        /// </summary>
        public static bool ShiftSpan(ref int first, ref int last, int at, int count, int max)
        {
            if (count > 0)
            {
                first = first >= at ? Math.Min(first + count, max) : first;
                last = last >= at ? Math.Min(last + count, max) : last;
                return true;
            }

            int end = at - count - 1;
            int newFirst = first > end ? first + count : first >= at ? at : first;
            int newLast = last > end ? last + count : last >= at ? at - 1 : last;
            if (newLast < newFirst)
            {
                return false;
            }

            first = newFirst;
            last = newLast;
            return true;
        }

        /// <summary>
        /// Moves the references in a formula that point at the given sheet (by name, or without a
        /// name when the formula is on that sheet) as Excel does when rows or columns are inserted
        /// or deleted; references to deleted cells become #REF!. Text in double quotes is left
        /// alone.
        /// </summary>
        public static string ShiftReferences(string formula, string sheetName, bool isOnSheet, bool rows, int at, int count, int from, int to)
        {
            string[] parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = _sheetReference.Replace(parts[i], match =>
                {
                    var sheet = match.Groups["sheet"];
                    string name = sheet.Success ? sheet.Value : null;
                    if (name != null && name.StartsWith("'"))
                    {
                        name = name.Substring(1, name.Length - 2).Replace("''", "'");
                    }

                    if (name == null ? !isOnSheet : !string.Equals(name, sheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        return match.Value;
                    }

                    string c1 = match.Groups["c1"].Value, r1 = match.Groups["r1"].Value;
                    string c2 = match.Groups["c2"].Success ? match.Groups["c2"].Value : c1;
                    string r2 = match.Groups["r2"].Success ? match.Groups["r2"].Value : r1;
                    int row1 = int.Parse(r1.TrimStart('$')), row2 = int.Parse(r2.TrimStart('$'));
                    int column1 = ParseColumn(c1.TrimStart('$')), column2 = ParseColumn(c2.TrimStart('$'));
                    int across1 = rows ? column1 : row1, across2 = rows ? column2 : row2;
                    if (Math.Min(across1, across2) < from || Math.Max(across1, across2) > to)
                    {
                        return match.Value;
                    }

                    int first = rows ? row1 : column1, last = rows ? row2 : column2;
                    bool ordered = first <= last;
                    if (!ordered)
                    {
                        int swap = first;
                        first = last;
                        last = swap;
                    }

                    if (!ShiftSpan(ref first, ref last, at, count, rows ? Worksheet.MaxRows : Worksheet.MaxColumns))
                    {
                        return (sheet.Success ? sheet.Value + "!" : string.Empty) + "#REF!";
                    }

                    if (!ordered)
                    {
                        int swap = first;
                        first = last;
                        last = swap;
                    }

                    if (rows)
                    {
                        row1 = first;
                        row2 = last;
                    }
                    else
                    {
                        column1 = first;
                        column2 = last;
                    }

                    string result = (sheet.Success ? sheet.Value + "!" : string.Empty)
                        + (c1.StartsWith("$") ? "$" : string.Empty) + Range.ColumnName(column1) + (r1.StartsWith("$") ? "$" : string.Empty) + row1;
                    if (match.Groups["c2"].Success)
                    {
                        result += ":" + (c2.StartsWith("$") ? "$" : string.Empty) + Range.ColumnName(column2) + (r2.StartsWith("$") ? "$" : string.Empty) + row2;
                    }

                    return result;
                });
            }

            return string.Join("\"", parts);
        }

        /// <summary>
        /// Moves the references without '$' by the given rows and columns; text in double quotes
        /// is left alone.
        /// </summary>
        public static string ShiftFormula(string formula, int rows, int columns)
        {
            string[] parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = _reference.Replace(parts[i], match =>
                {
                    int column = ParseColumn(match.Groups[2].Value);
                    int row = int.Parse(match.Groups[4].Value);
                    if (match.Groups[1].Value.Length == 0)
                    {
                        column += columns;
                    }

                    if (match.Groups[3].Value.Length == 0)
                    {
                        row += rows;
                    }

                    return match.Groups[1].Value + Range.ColumnName(column) + match.Groups[3].Value + row;
                });
            }

            return string.Join("\"", parts);
        }

        /// <summary>
        /// A1, $A$1:$C$5, A:C (whole columns) or 1:3 (whole rows).
        /// </summary>
        public static bool TryParse(string address, out int row1, out int column1, out int row2, out int column2)
        {
            row1 = column1 = row2 = column2 = 0;
            string[] parts = (address ?? string.Empty).Replace("$", string.Empty).Split(':');
            if (parts.Length > 2 || !TryParsePart(parts[0], out int r1, out int c1))
            {
                return false;
            }

            int r2 = r1, c2 = c1;
            if (parts.Length == 2 && !TryParsePart(parts[1], out r2, out c2))
            {
                return false;
            }

            if ((r1 == 0) != (r2 == 0) || (c1 == 0) != (c2 == 0) || (parts.Length == 1 && (r1 == 0 || c1 == 0)))
            {
                return false;
            }

            row1 = r1 == 0 ? 1 : Math.Min(r1, r2);
            row2 = r1 == 0 ? Worksheet.MaxRows : Math.Max(r1, r2);
            column1 = c1 == 0 ? 1 : Math.Min(c1, c2);
            column2 = c1 == 0 ? Worksheet.MaxColumns : Math.Max(c1, c2);
            return row2 <= Worksheet.MaxRows && column2 <= Worksheet.MaxColumns;
        }

        private static int ParseColumn(string letters)
        {
            int column = 0;
            foreach (char letter in letters.ToUpperInvariant())
            {
                column = column * 26 + (letter - 'A' + 1);
            }

            return column;
        }

        /// <summary>
        /// A cell gives row and column; letters only give column (row 0), digits only give row
        /// (column 0).
        /// </summary>
        private static bool TryParsePart(string part, out int row, out int column)
        {
            row = column = 0;
            Match match = Regex.Match(part, "^([A-Za-z]{0,3})([0-9]{0,7})$");
            if (!match.Success || part.Length == 0)
            {
                return false;
            }

            if (match.Groups[1].Length > 0)
            {
                column = ParseColumn(match.Groups[1].Value);
            }

            if (match.Groups[2].Length > 0)
            {
                row = int.Parse(match.Groups[2].Value);
            }

            return row >= 0 && (row > 0 || column > 0);
        }
    }
}
