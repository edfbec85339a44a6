// Stand-in for the Office host API: Excel's Worksheet and Chart sheet (Microsoft.Office.Interop.Excel).
// A worksheet keeps its non-empty cells (value or formula, number format, alignment, fill) in a
// dictionary; ranges read and write them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using XlRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        RangeAccessor Range { get; }

        object PivotTables(object Index = null);
    }

    /// <summary>
    /// Worksheet.Range[Cell1, Cell2]: an A1 address (A1, $A$1:C5, A:C, 1:3, or a defined name), or
    /// the rectangle spanned by two ranges.
    /// </summary>
    public class RangeAccessor
    {
        private readonly Worksheet _sheet;

        internal RangeAccessor(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public XlRange this[object Cell1, object Cell2 = null]
        {
            get
            {
                XlRange first = ToRange(Cell1);
                if (!Workbook.IsSet(Cell2))
                {
                    return first;
                }

                XlRange second = ToRange(Cell2);
                return new XlRange(_sheet, Math.Min(first.Row1, second.Row1), Math.Min(first.Column1, second.Column1),
                    Math.Max(first.Row2, second.Row2), Math.Max(first.Column2, second.Column2));
            }
        }

        private XlRange ToRange(object cell)
        {
            if (cell is XlRange range)
            {
                return new XlRange(_sheet, range.Row1, range.Column1, range.Row2, range.Column2);
            }

            string address = (string)cell;
            if (A1.TryParse(address, out int row1, out int column1, out int row2, out int column2))
            {
                return new XlRange(_sheet, row1, column1, row2, column2);
            }

            foreach (Name name in _sheet.Workbook.Names)
            {
                if (string.Equals(name.Name, address, StringComparison.OrdinalIgnoreCase))
                {
                    return name.RefersToRange;
                }
            }

            throw new COMException("Exception from HRESULT: 0x800A03EC (invalid range '" + address + "')");
        }
    }

    /// <summary>
    /// One cell's content and format.
    /// </summary>
    internal class Cell
    {
        public object Value;
        public string Formula;
        public object NumberFormat = "General";
        public object HorizontalAlignment = (int)XlHAlign.xlHAlignGeneral;
        public object Pattern = (int)XlPattern.xlPatternNone;
        public object Color = 0xFFFFFF;

        public bool IsEmpty
        {
            get { return Value == null && Formula == null; }
        }

        public bool IsUnformatted
        {
            get
            {
                return "General".Equals(NumberFormat) && Equals(HorizontalAlignment, (int)XlHAlign.xlHAlignGeneral)
                    && Equals(Pattern, (int)XlPattern.xlPatternNone);
            }
        }

        public Cell Clone()
        {
            return (Cell)MemberwiseClone();
        }

        public void CopyFormat(Cell source)
        {
            NumberFormat = source.NumberFormat;
            HorizontalAlignment = source.HorizontalAlignment;
            Pattern = source.Pattern;
            Color = source.Color;
        }
    }

    public class Worksheet : _Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        private string _name;
        private XlSheetVisibility _visible = XlSheetVisibility.xlSheetVisible;
        private readonly List<WeakReference<XlRange>> _liveRanges = new List<WeakReference<XlRange>>();
        private int _pruneAt = 1024;

        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            _name = name;
            CellMap = new Dictionary<(int Row, int Column), Cell>();
            Range = new RangeAccessor(this);
        }

        public XlRange Cells
        {
            get { return new XlRange(this, 1, 1, MaxRows, MaxColumns); }
        }

        public XlRange Columns
        {
            get { return new XlRange(this, 1, 1, MaxRows, MaxColumns, RangeMode.Columns); }
        }

        public int Index
        {
            get { return Workbook.SheetList.IndexOf(this) + 1; }
        }

        /// <summary>
        /// Sheet names are unique in a workbook, ignoring case.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (Workbook.SheetList.Any(i => i != this && string.Equals(Workbook.SheetName(i), value, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new COMException("That name is already taken. Try a different one.");
                }

                _name = value;
                Workbook.Saved = false;
            }
        }

        public object Parent
        {
            get { return Workbook; }
        }

        public RangeAccessor Range { get; private set; }

        public XlRange Rows
        {
            get { return new XlRange(this, 1, 1, MaxRows, MaxColumns, RangeMode.Rows); }
        }

        /// <summary>
        /// From the first to the last row and column that hold a value, a formula or a format; A1
        /// on an empty sheet.
        /// </summary>
        public XlRange UsedRange
        {
            get
            {
                if (CellMap.Count == 0)
                {
                    return new XlRange(this, 1, 1, 1, 1);
                }

                return new XlRange(this, CellMap.Keys.Min(i => i.Row), CellMap.Keys.Min(i => i.Column),
                    CellMap.Keys.Max(i => i.Row), CellMap.Keys.Max(i => i.Column));
            }
        }

        /// <summary>
        /// The last visible sheet cannot be hidden, as in Excel.
        /// </summary>
        public XlSheetVisibility Visible
        {
            get { return _visible; }
            set
            {
                if (value != XlSheetVisibility.xlSheetVisible && _visible == XlSheetVisibility.xlSheetVisible
                    && Workbook.SheetList.Count(Workbook.IsVisible) <= 1)
                {
                    throw new COMException("Unable to set the Visible property of the Worksheet class");
                }

                _visible = value;
                Workbook.Saved = false;
            }
        }

        internal Dictionary<(int Row, int Column), Cell> CellMap { get; }

        internal List<PivotTable> PivotTableList { get; } = new List<PivotTable>();

        internal List<ChartObject> ChartObjectList { get; } = new List<ChartObject>();

        internal Workbook Workbook { get; private set; }

        public void Activate()
        {
            Workbook.Activate();
            Workbook.ActivateSheet(this);
        }

        public void Delete()
        {
            Workbook.RemoveSheet(this);
        }

        /// <summary>
        /// The charts embedded in this sheet.
        /// </summary>
        public object ChartObjects(object Index = null)
        {
            var chartObjects = new ChartObjects(this);
            return Workbook.IsSet(Index) ? (object)ChartObjectList[Convert.ToInt32(Index) - 1] : chartObjects;
        }

        /// <summary>
        /// The pivot tables on this sheet (see PivotTables).
        /// </summary>
        public object PivotTables(object Index = null)
        {
            var tables = new PivotTables(this);
            return Workbook.IsSet(Index) ? (object)tables.Item(Index) : tables;
        }

        internal void SetVisibleOnLoad(XlSheetVisibility visible)
        {
            _visible = visible;
        }

        /// <summary>
        /// Keeps a weak reference to every range made on this sheet, so that inserted or deleted
        /// rows and columns move them.
        /// </summary>
        internal void Track(XlRange range)
        {
            if (_liveRanges.Count >= _pruneAt)
            {
                _liveRanges.RemoveAll(i => !i.TryGetTarget(out XlRange _));
                _pruneAt = Math.Max(1024, _liveRanges.Count * 2);
            }

            _liveRanges.Add(new WeakReference<XlRange>(range));
        }

        /// <summary>
        /// After rows (or columns) were inserted (count &gt; 0) at 'at' or deleted (count &lt; 0)
        /// from 'at' on, within the span [from, to] across: moves the live ranges of this sheet
        /// and the references to it in the formulas and names of the workbook.
        /// </summary>
        internal void Shift(bool rows, int at, int count, int from, int to)
        {
            foreach (var item in _liveRanges.ToArray())
            {
                if (item.TryGetTarget(out XlRange range))
                {
                    range.Shift(rows, at, count, from, to);
                }
            }

            foreach (Worksheet sheet in Workbook.SheetList.OfType<Worksheet>())
            {
                foreach (Cell cell in sheet.CellMap.Values.Where(i => i.Formula != null))
                {
                    cell.Formula = A1.ShiftReferences(cell.Formula, Name, sheet == this, rows, at, count, from, to);
                }
            }

            foreach (Name name in Workbook.Names)
            {
                name.RefersTo = A1.ShiftReferences((string)name.RefersTo, Name, false, rows, at, count, from, to);
            }
        }

        internal Cell GetCell(int row, int column)
        {
            CellMap.TryGetValue((row, column), out Cell cell);
            return cell;
        }

        internal Cell GetOrAddCell(int row, int column)
        {
            if (!CellMap.TryGetValue((row, column), out Cell cell))
            {
                cell = new Cell();
                CellMap.Add((row, column), cell);
            }

            return cell;
        }

        internal void SetCell(int row, int column, Cell cell)
        {
            if (cell == null || (cell.IsEmpty && cell.IsUnformatted))
            {
                CellMap.Remove((row, column));
            }
            else
            {
                CellMap[(row, column)] = cell;
            }
        }
    }

    /// <summary>
    /// A chart sheet; the stand-in keeps no chart content.
    /// </summary>
    public class Chart
    {
        internal Chart(Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
        }

        public int Index
        {
            get { return Workbook.SheetList.IndexOf(this) + 1; }
        }

        public string Name { get; set; }

        public object Parent
        {
            get { return Workbook; }
        }

        /// <summary>
        /// The range the chart plots; the stand-in draws nothing.
        /// </summary>
        public Range SourceRange { get; private set; }

        internal Workbook Workbook { get; private set; }

        public void SetSourceData(Range Source, object PlotBy = null)
        {
            SourceRange = Source;
            Workbook.Saved = false;
        }

        public void Activate()
        {
            Workbook.Activate();
            Workbook.ActivateSheet(this);
        }

        public void Delete()
        {
            Workbook.RemoveSheet(this);
        }
    }

    /// <summary>
    /// The charts embedded in a worksheet.
    /// </summary>
    public class ChartObjects
    {
        private readonly Worksheet _sheet;

        internal ChartObjects(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public int Count
        {
            get { return _sheet.ChartObjectList.Count; }
        }

        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            var chartObject = new ChartObject(new Chart(_sheet.Workbook, "Chart " + (_sheet.ChartObjectList.Count + 1)));
            _sheet.ChartObjectList.Add(chartObject);
            _sheet.Workbook.Saved = false;
            return chartObject;
        }
    }

    /// <summary>
    /// A chart embedded in a worksheet.
    /// </summary>
    public class ChartObject
    {
        internal ChartObject(Chart chart)
        {
            Chart = chart;
        }

        public Chart Chart { get; private set; }
    }
}
