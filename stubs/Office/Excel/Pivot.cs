// Stand-in for the Office host API: Excel's pivot caches and pivot tables
// (Microsoft.Office.Interop.Excel). A workbook keeps its caches and a worksheet its tables; a cache
// counts the records of its source range when refreshed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class PivotCaches
    {
        private readonly Workbook _workbook;

        internal PivotCaches(Workbook workbook)
        {
            _workbook = workbook;
        }

        public int Count
        {
            get { return _workbook.PivotCacheList.Count; }
        }

        public PivotCache Item(object Index)
        {
            int index = Convert.ToInt32(Index);
            if (index < 1 || index > Count)
            {
                throw new COMException("Subscript out of range");
            }

            return _workbook.PivotCacheList[index - 1];
        }

        /// <summary>
        /// A new cache on a worksheet range (Sheet!R1C1:R9C3 or A1 style), kept by the workbook.
        /// </summary>
        public PivotCache Create(XlPivotTableSourceType SourceType, object SourceData = null, object Version = null)
        {
            // The Version argument is ignored by this stub; in Excel it sets the version of the
            // new cache.
            var cache = new PivotCache(_workbook, SourceType, SourceData);
            _workbook.PivotCacheList.Add(cache);
            _workbook.Saved = false;
            return cache;
        }
    }

    public class PivotCache
    {
        private static readonly Regex _r1c1 = new Regex(@"^R(\d+)C(\d+)(:R(\d+)C(\d+))?$", RegexOptions.IgnoreCase);

        internal PivotCache(Workbook workbook, XlPivotTableSourceType sourceType, object sourceData)
        {
            Workbook = workbook;
            SourceType = sourceType;
            SourceData = sourceData;
            MissingItemsLimit = XlPivotTableMissingItems.xlMissingItemsDefault;
        }

        public int Index
        {
            get { return Workbook.PivotCacheList.IndexOf(this) + 1; }
        }

        /// <summary>
        /// A pivot table on this cache with its top-left cell at TableDestination, named
        /// PivotTable1, PivotTable2 ... unless a name is given; the cache is refreshed.
        /// </summary>
        public PivotTable CreatePivotTable(object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            // ReadData and DefaultVersion are ignored by this stub.
            var destination = (Range)TableDestination;
            int number = destination.Sheet.PivotTableList.Count + 1;
            var table = new PivotTable(this, Workbook.IsSet(TableName) ? (string)TableName : "PivotTable" + number, destination);
            destination.Sheet.PivotTableList.Add(table);
            Refresh();
            Workbook.Saved = false;
            return table;
        }

        /// <summary>
        /// This stub only stores the value and no refresh reads it, while Excel uses it to decide
        /// how many deleted source items a field keeps.
        /// </summary>
        public XlPivotTableMissingItems MissingItemsLimit { get; set; }

        /// <summary>
        /// The stand-in's caches read worksheet ranges only.
        /// </summary>
        public bool OLAP
        {
            get { return false; }
        }

        public int RecordCount { get; private set; }

        public object SourceData { get; set; }

        public XlPivotTableSourceType SourceType { get; private set; }

        internal Workbook Workbook { get; private set; }

        /// <summary>
        /// Counts the rows below the header of the source range (Sheet!R1C1:R9C3 or A1 style).
        /// </summary>
        public void Refresh()
        {
            RecordCount = GetSourceRange().Rows.Count - 1;
        }

        internal Range GetSourceRange()
        {
            string source = Convert.ToString(SourceData);
            int separator = source.LastIndexOf('!');
            string sheetName = separator > 0 ? source.Substring(0, separator).Trim('\'').Replace("''", "'") : null;
            Worksheet sheet = sheetName != null ? Workbook.GetWorksheet(sheetName) : null;
            if (sheet == null)
            {
                throw new COMException("Reference isn't valid: " + source);
            }

            string address = source.Substring(separator + 1);
            Match match = _r1c1.Match(address);
            if (match.Success)
            {
                int row1 = int.Parse(match.Groups[1].Value), column1 = int.Parse(match.Groups[2].Value);
                return match.Groups[3].Success
                    ? new Range(sheet, row1, column1, int.Parse(match.Groups[4].Value), int.Parse(match.Groups[5].Value))
                    : new Range(sheet, row1, column1, row1, column1);
            }

            return sheet.Range[address];
        }
    }

    public class PivotTables
    {
        private readonly Worksheet _sheet;

        internal PivotTables(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public int Count
        {
            get { return _sheet.PivotTableList.Count; }
        }

        public PivotTable Item(object Index)
        {
            if (Index is string name)
            {
                return _sheet.PivotTableList.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new COMException("Subscript out of range");
            }

            int index = Convert.ToInt32(Index);
            if (index < 1 || index > Count)
            {
                throw new COMException("Subscript out of range");
            }

            return _sheet.PivotTableList[index - 1];
        }
    }

    public class PivotTable
    {
        private readonly PivotCache _cache;

        private readonly Range _location;

        internal PivotTable(PivotCache cache, string name, Range location = null)
        {
            _cache = cache;
            Name = name;
            _location = location;
        }

        public int CacheIndex
        {
            get { return _cache.Index; }
        }

        public string Name { get; set; }

        public object SourceData
        {
            get { return _cache.SourceData; }
            set { _cache.SourceData = value; }
        }

        public string Tag { get; set; }

        /// <summary>
        /// The stand-in lays out no pivot table: its range is its top-left cell.
        /// </summary>
        public Range TableRange1
        {
            get { return _location; }
        }

        public PivotCache PivotCache()
        {
            return _cache;
        }

        public object RefreshTable()
        {
            _cache.Refresh();
            return true;
        }
    }
}
