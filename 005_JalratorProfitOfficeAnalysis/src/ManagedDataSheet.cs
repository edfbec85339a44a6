/*
 * Wraps one Excel worksheet that holds analysis field columns described by member metadata, and
 * keeps its header row, data rows and calculation columns consistent. The header span comes from
 * the field cell references in the metadata: they must sit on one row in consecutive columns, and
 * the resulting range is cached in FieldHeaderRange until replaced. The data range is the
 * metadata's data range reference without its header row. Calculation columns are those beside the
 * field columns; AddCalculationFormula appends one, and ValidateOnChange refills them after user
 * edits. Pivot tables are built over the full header plus data rows, reusing a workbook pivot
 * cache with an identical source range.
 */
using System;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
    internal class ManagedDataSheet : DisposableTracker
    {
        /// <summary>
        /// Stored in the pivot table's Tag: "1" when the source was extended to the last filled row
        /// at insert time, "2" when it stopped at the data range.
        /// </summary>
        public const string DataSheetPivotTableExtendedTag = "1";
        public const string DataSheetPivotTableNotExtendedTag = "2";

        /// <summary>
        /// Owning wrapper, released in Dispose.
        /// </summary>
        private C<Worksheet> _nativeSheet;
        private AnalysisMemberMetaData _memberMetaData;
        private ManagedWorkbook _managedWorkbook;
        private Guid _instanceId;
        /// <summary>
        /// Lazily computed by the FieldHeaderRange getter; disposed whenever it is replaced and in
        /// Dispose.
        /// </summary>
        private C<Range> _fieldHeaderRange;
        /// <summary>
        /// Guards ValidateOnChange against running again while a validation run is already in
        /// progress, since validation itself writes to the sheet.
        /// </summary>
        private bool _isValidatingOnChange;

        public ManagedDataSheet(ManagedWorkbook managedWorkbook, C<Worksheet> nativeSheet, AnalysisMemberMetaData memberMetaData)
        {
            _instanceId = Guid.NewGuid();
            _managedWorkbook = managedWorkbook;

            // The sheet keeps its own owning wrapper so it can release the worksheet in Dispose.
            _nativeSheet = nativeSheet.WrapAsOwner();
            _memberMetaData = memberMetaData;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                Disposer.Dispose(ref _nativeSheet);
                Disposer.Dispose(ref _fieldHeaderRange);
            }
        }

        /// <summary>
        /// Appends a calculation column directly after the last used column. The description goes
        /// into the header row and the formula into the first data row, then it is filled down.
        /// Example: last used column 8 and data rows 5 to 104 give header I, formula in I5 and
        /// FillDown over I5:I104. Throws MessageException when column count is exhausted.
        /// </summary>
        public void AddCalculationFormula(string description, string formula)
        {
            int lastUsedColumn = _nativeSheet.GetLastUsedColumn();
            int headerColumn = lastUsedColumn + 1;

            if (headerColumn > _nativeSheet.GetColumnCount())
                throw new MessageException(SR.NoFreeColumnLeft);

            using (ExcelTask.Create())
            {
                using (var headerCell = _nativeSheet.GetRange(FieldHeaderRange.Com.Row, headerColumn))
                {
                    headerCell.Com.Value = description;
                    RangeStyles.ApplyCalculationColumnHeaderStyle(headerCell);
                }

                int formulaFirstRow;
                using (var dataRange = GetFieldDataRange())
                {
                    formulaFirstRow = dataRange.Com.Row;

                    using (var dataFormulaRange = _nativeSheet.GetRange(formulaFirstRow, headerColumn))
                    {
                        dataFormulaRange.Com.Formula = formula;
                    }

                    var rowCount = dataRange.GetRowCount();

                    // With a single data row there is nothing to fill; FillDown copies the first
                    // row's formula with relative references shifted per row.
                    if (rowCount > 1)
                    {
                        var lastRow = formulaFirstRow + rowCount - 1;

                        using (var dataFormulaRange = _nativeSheet.GetRange(formulaFirstRow, headerColumn, lastRow, headerColumn))
                        {
                            dataFormulaRange.Com.FillDown();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Throws when the metadata's data range reference cannot be resolved; the caller owns and
        /// must dispose the returned range.
        /// </summary>
        public C<Range> GetFieldDataRange()
        {
            C<Range> result;

            if (!TryGetDataRange(out result))
                throw new Exception($"Sheet {Name} has no valid datarange defined.");

            return result;
        }

        /// <summary>
        /// Widens the field header to every non-empty cell of the header row, so calculation
        /// headers on either side are included. Example: field headers in C to F and a calculation
        /// header in H give C to H; an empty header row falls back to the field header's own
        /// columns.
        /// </summary>
        public C<Range> GetFullHeaderRange()
        {
            C<Range> fieldHeaderRange = FieldHeaderRange;

            int headerRow = fieldHeaderRange.Com.Row;
            int left;

            int right;

            using (var headerRowRange = _nativeSheet.GetRowRange(headerRow))
            {
                using (var headerTopLeft = _nativeSheet.GetCellRange(headerRow, 1))
                {
                    // A filled column 1 is taken directly; otherwise Find, searching by columns
                    // forward, returns the first non-empty header cell from the left.
                    if (String.IsNullOrEmpty(headerTopLeft.Com.Formula as string))
                        using (var search = C.Wrap(headerRowRange.Com.Find("*", Type.Missing, XlFindLookIn.xlFormulas, Type.Missing, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, Type.Missing, Type.Missing, Type.Missing)))
                            left = search.Com != null ? search.Com.Column : fieldHeaderRange.Com.Column;
                    else
                        left = 1;
                }

                int colCount = headerRowRange.GetColumnCount();

                using (C<Range> headerTopRight = _nativeSheet.GetCellRange(headerRow, colCount))
                {
                    // Mirror of the left edge: a filled last column is taken directly, otherwise a
                    // backward Find returns the rightmost non-empty header cell.
                    if (String.IsNullOrEmpty(headerTopRight.Com.Formula as string))
                        using (var search = C.Wrap(headerRowRange.Com.Find("*", Type.Missing, XlFindLookIn.xlFormulas, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious, Type.Missing, Type.Missing, Type.Missing)))
                            right = search.Com != null ? search.Com.Column : fieldHeaderRange.GetLastColumn();
                    else
                        right = colCount;
                }
            }

            return _nativeSheet.GetRange(headerRow, left, headerRow, right);
        }

        /// <summary>
        /// Rows run from the header row to either the last non-empty row in the header's columns
        /// (extendBottomRows) or the data range's last row, and always span at least three rows.
        /// Example: header row 4 and data ending at row 5 raise the last row to 6.
        /// </summary>
        public C<Range> GetPivotTableDataSourceRange(bool extendBottomRows)
        {
            int firstRow;
            int firstCol;
            int lastCol;
            using (var fullHeaderRange = GetFullHeaderRange())
            {
                firstRow = fullHeaderRange.Com.Row;
                firstCol = fullHeaderRange.Com.Column;
                lastCol = fullHeaderRange.GetLastColumn();
            }

            int lastRow;
            if (extendBottomRows)
            {
                using (var columnRange = _nativeSheet.GetColumnRange(firstCol, lastCol))
                using (var lastRowInCols = C.Wrap(columnRange.Com.Find("*", Type.Missing, XlFindLookIn.xlFormulas, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious, Type.Missing, Type.Missing, Type.Missing)))
                    lastRow = lastRowInCols.Com != null ? lastRowInCols.Com.Row : firstRow;
            }
            else
            {
                C<Range> dataRange;
                if (TryGetDataRange(out dataRange))
                {
                    using (dataRange)
                    {
                        lastRow = dataRange.GetLastRow();
                    }
                }
                else
                    lastRow = firstRow + 2;
            }

            if (lastRow < firstRow + 2)
                lastRow = firstRow + 2;

            return _nativeSheet.GetRange(firstRow, firstCol, lastRow, lastCol);
        }

        /// <summary>
        /// Adds a sheet with a pivot table on this sheet's header and data rows (to the last filled
        /// row when extendBottomRows is set), reusing a pivot cache on the same range. The tag tells
        /// the pivot table updater how to extend the source later. The graph goes on its own chart
        /// sheet when graphSheetName is given, otherwise on the pivot table's sheet.
        /// </summary>
        public void InsertPivotTable(string pivotSheetName, bool extendBottomRows, bool insertGraph, string graphSheetName)
        {
            using (ExcelTask.Create())
            using (var disposables = new DisposableList())
            {
                C<Workbook> nativeWorkbook = _managedWorkbook.NativeWorkbook;
                var sourceRange = disposables.Set(GetPivotTableDataSourceRange(extendBottomRows));

                C<PivotCache> pivotCache;
                // A new cache is created only when no database cache already covers exactly this
                // range; its source is the absolute R1C1 address qualified with the sheet name.
                if (!TryGetPivotCacheWithSameRange(sourceRange, out pivotCache))
                {
                    var pivotCaches = disposables.Set(nativeWorkbook.GetPivotCachesObject());
                    string sourceAddress = _nativeSheet.GetFullAddress(sourceRange.Com.get_Address(true, true, XlReferenceStyle.xlR1C1));
                    pivotCache = C.Wrap(pivotCaches.Com.Create(XlPivotTableSourceType.xlDatabase, sourceAddress));
                }

                // Added here so the cache wrapper is released whichever branch produced it.
                disposables.Add(pivotCache);

                var pivotSheet = disposables.Set(nativeWorkbook.AddWorksheet());
                pivotSheet.Com.Name = pivotSheetName;
                // The pivot table is placed at row 3, column 1.
                var destination = disposables.Set(pivotSheet.GetRange(3, 1));
                var pivotTable = disposables.Set(C.Wrap(pivotCache.Com.CreatePivotTable(destination.Com)));
                pivotTable.Com.Tag = extendBottomRows ? DataSheetPivotTableExtendedTag : DataSheetPivotTableNotExtendedTag;

                if (insertGraph)
                {
                    var tableRange = disposables.Set(C.Wrap(pivotTable.Com.TableRange1));
                    if (graphSheetName != null)
                    {
                        var chart = disposables.Set(nativeWorkbook.AddChart());
                        chart.Com.Name = graphSheetName;
                        chart.Com.SetSourceData(tableRange.Com);
                    }
                    else
                    {
                        var chartObjects = disposables.Set(C.Wrap((ChartObjects)pivotSheet.Com.ChartObjects()));
                        // Embedded chart at left 300, top 20, width 400 and height 250 points.
                        var chartObject = disposables.Set(C.Wrap(chartObjects.Com.Add(300, 20, 400, 250)));
                        var chart = disposables.Set(C.Wrap(chartObject.Com.Chart));
                        chart.Com.SetSourceData(tableRange.Com);
                    }
                }

                pivotSheet.Com.Activate();
            }
        }

        /// <summary>
        /// Drops metadata field columns whose cell reference no longer resolves on this sheet, then
        /// recomputes the header span with notifyFailure set, so any remaining inconsistency
        /// throws. The loop iterates a copy because entries are removed from FieldColumns during
        /// it.
        /// </summary>
        public C<Range> InvalidateFieldColumnHeaderRange()
        {
            foreach (var col in _memberMetaData.FieldColumns.ToArray())
            {
                C<Range> cellRange;
                if (col.FieldCellReference.TryGetTargetRangeOnSheet(_nativeSheet, out cellRange))
                    cellRange.Dispose();
                else
                    _memberMetaData.FieldColumns.Remove(col);
            }

            int row, left, right;
            ValidateFieldColumnHeaderRange(true, out row, out left, out right);
            return _nativeSheet.GetRange(row, left, row, right);
        }

        /// <summary>
        /// The metadata range includes the header row; the returned range is adjusted by one row at
        /// its top and is owned by the caller, while the metadata range is released here.
        /// </summary>
        public bool TryGetDataRange(out C<Range> dataRange)
        {
            C<Range> metaRange;

            if (_memberMetaData.DataRangeReference.TryGetTargetRange(_managedWorkbook, out metaRange))
            {
                using (metaRange)
                {
                    dataRange = metaRange.GetAdjustedRange(1, 0, 0, 0);
                }

                return true;
            }

            dataRange = null;
            return false;
        }

        /// <summary>
        /// Unlike TryGetDataRange, returns the metadata range as is, header row included.
        /// </summary>
        public bool TryGetDataRangeWithHeader(out C<Range> dataRange)
        {
            return _memberMetaData.DataRangeReference.TryGetTargetRange(_managedWorkbook, out dataRange);
        }

        public void ValidateOnChange(C<Range> target)
        {
            if (!_isValidatingOnChange)
            {
                try
                {
                    _isValidatingOnChange = true;
                    ValidateDataSheetIntegrity(target);
                }
                finally
                {
                    _isValidatingOnChange = false;
                }
            }
        }

        /// <summary>
        /// The getter computes the range on first use and throws when the metadata is inconsistent.
        /// The sheet owns the range, so callers must not dispose it; the setter disposes the
        /// previous range before storing the new one.
        /// </summary>
        public C<Range> FieldHeaderRange
        {
            get { return _fieldHeaderRange ?? (_fieldHeaderRange = InvalidateFieldColumnHeaderRange()); }
            set
            {
                Disposer.Dispose(ref _fieldHeaderRange);
                _fieldHeaderRange = value;
            }
        }
        public Guid InstanceId => _instanceId;
        public ManagedWorkbook ManagedWorkbook => _managedWorkbook;
        public AnalysisMemberMetaData MemberMetaData => _memberMetaData;
        
        public string Name
        {
            get { return _nativeSheet.Com.Name; }
            set { _nativeSheet.Com.Name = value; }
        }

        public C<Worksheet> NativeSheet => _nativeSheet;

        /// <summary>
        /// After an edit in row targetFirstRow of calculation columns, copies that row over the
        /// whole data block: FillUp from the first data row to the edited row, FillDown from the
        /// edited row to the last. Example: data rows 5 to 104 and an edit in row 20 fill 5:20
        /// upward and 20:104 downward.
        /// </summary>
        private void OnCalculationFormulaChanged(int firstDataRow, int lastDataRow, int targetFirstRow, int targetFirstColumn, int targetLastColumn)
        {
            using (ExcelTask.Create())
            using (DisposableList tempRanges = new DisposableList())
            {
                bool isModified = false;

                if (targetFirstRow > firstDataRow)
                {
                    C<Range> fillRange = tempRanges.Set(_nativeSheet.GetRange(firstDataRow, targetFirstColumn, targetFirstRow, targetLastColumn));
                    fillRange.Com.FillUp();
                    isModified = true;
                }

                if (targetFirstRow < lastDataRow)
                {
                    C<Range> fillRange = tempRanges.Set(_nativeSheet.GetRange(targetFirstRow, targetFirstColumn, lastDataRow, targetLastColumn));
                    fillRange.Com.FillDown();
                    isModified = true;
                }

                if (isModified)
                {
                    // make sure that the number format is correct after fill operation
                    C<Range> targetFirstCell = tempRanges.Set(_nativeSheet.GetRange(targetFirstRow, targetFirstColumn));
                    // Only the first target column receives the edited cell's number format.
                    C<Range> targetCol = tempRanges.Set(_nativeSheet.GetRange(firstDataRow, targetFirstColumn, lastDataRow, targetFirstColumn));
                    targetCol.Com.NumberFormat = targetFirstCell.Com.NumberFormat;
                }
            }
        }

        /// <summary>
        /// Scans the workbook's pivot caches for a database source whose SourceData is a name
        /// resolvable in the workbook and whose range equals the given one; the first match is
        /// returned as an owning wrapper.
        /// </summary>
        private bool TryGetPivotCacheWithSameRange(C<Range> range, out C<PivotCache> foundCache)
        {
            C<Workbook> nativeWorkbook = _managedWorkbook.NativeWorkbook;

            using (var caches = nativeWorkbook.GetPivotCaches())
            {
                foreach (C<PivotCache> cache in caches)
                {
                    if (cache.Com.SourceType == XlPivotTableSourceType.xlDatabase)
                    {
                        C<Range> cacheRange;

                        if (cache.Com.SourceData is string sourceName && _managedWorkbook.TryGetRange(sourceName, true, out cacheRange))
                        {
                            using (cacheRange)
                            {
                                if (range.EqualsRange(cacheRange))
                                {
                                    foundCache = cache.WrapAsOwner();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            foundCache = null;
            return false;
        }

        /// <summary>
        /// For each header cell in the given columns, writes Type.Missing into cells that display
        /// empty text and applies the calculation header style to cells without a solid fill.
        /// </summary>
        private void ValidateCalculationHeader(int headerRow, int targetFirstColumn, int targetLastColumn)
        {
            for (int col = targetFirstColumn; col <= targetLastColumn; ++col)
            {
                using (C<Range> range = _nativeSheet.GetRange(headerRow, col))
                {
                    if (String.IsNullOrEmpty((string) range.Com.Text))
                        range.Com.Value = Type.Missing;

                    using (C<Interior> interior = C.Wrap(range.Com.Interior))
                    {
                        if ((XlPattern) interior.Com.Pattern != XlPattern.xlPatternSolid)
                            RangeStyles.ApplyCalculationColumnHeaderStyle(range);
                    }
                }
            }
        }

        /// <summary>
        /// Quiet check without exceptions; on success it replaces the cached FieldHeaderRange with
        /// a fresh range before requiring the data range reference to resolve.
        /// </summary>
        private bool ValidateDataRangeIntegrity()
        {
            int headerRow;
            int left;
            int right;

            if (!ValidateFieldColumnHeaderRange(false, out headerRow, out left, out right))
                return false;

            FieldHeaderRange = _nativeSheet.GetRange(headerRow, left, headerRow, right);

            C<Range> range;

            if (TryGetDataRange(out range))
            {
                range.Dispose();
                return true;
            }

            return false;
        }

        private void ValidateDataSheetIntegrity(C<Range> changedRange)
        {
            int left = changedRange.Com.Column;
            int right = changedRange.GetLastColumn();
            int firstChangedRow = changedRange.Com.Row;
            // Only the first row of the changed range is considered.
            int lastChangedRow = firstChangedRow;

            // On a broken layout the edit is undone in interactive mode, then MessageException is
            // thrown either way.
            if (!ValidateDataRangeIntegrity())
            {
                if (_managedWorkbook.ManagedApp.IsInteractive)
                {
                    _managedWorkbook.ManagedApp.NativeExcel.Undo();
                }
                throw new MessageException(SR.SheetIntegrityCompromised(Name));
            }

            C<Range> fieldHeaderRange = FieldHeaderRange;

            int headerRow = fieldHeaderRange.Com.Row;
            int firstDataColumn = fieldHeaderRange.Com.Column;
            int lastDataColumn = fieldHeaderRange.GetLastColumn();

            using (C<Worksheet> worksheet = changedRange.GetWorkSheet())
            using (C<Range> usedRange = C.Wrap(worksheet.Com.UsedRange))
            {
                // Clipping to the used range keeps whole-row edits from counting as changes in
                // every column. Example: a change over C to the last sheet column with the used
                // range ending at J leaves right at 10.
                left = Math.Max(left, usedRange.Com.Column);
                right = Math.Min(right, usedRange.GetLastColumn());
            }

            // Example: field columns 3 to 6, data rows 5 to 104 and an edit in H20 give right 8,
            // so headers of columns 7 and 8 are checked and OnCalculationFormulaChanged(5, 104,
            // 20, 7, 8) refills them.
            if (left < firstDataColumn || right > lastDataColumn) // calculation range changed
            {
                C<Range> dataRange;

                if (TryGetDataRange(out dataRange))
                {
                    using (dataRange)
                    {
                        int firstDataRow = dataRange.Com.Row;
                        int lastDataRow = dataRange.GetLastRow();

                        // Header checks apply to edits from the header row down to the last data
                        // row; formula refill applies only to edits inside the data rows.
                        if (firstChangedRow >= headerRow &&
                            lastChangedRow <= lastDataRow)
                        {
                            if (left < firstDataColumn)
                                ValidateCalculationHeader(headerRow, left, firstDataColumn - 1);

                            if (right > lastDataColumn)
                                ValidateCalculationHeader(headerRow, lastDataColumn + 1, right);
                        }

                        if (firstChangedRow >= firstDataRow &&
                            firstChangedRow <= lastDataRow)
                        {
                            if (left < firstDataColumn)
                                OnCalculationFormulaChanged(firstDataRow, lastDataRow, firstChangedRow, left, firstDataColumn - 1);

                            if (right > lastDataColumn)
                                OnCalculationFormulaChanged(firstDataRow, lastDataRow, firstChangedRow, lastDataColumn + 1, right);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the header row and the leftmost and rightmost field column. It fails when a
        /// field cell cannot be found, lies on another row, or the columns are not consecutive,
        /// throwing when notifyFailure is set and returning false otherwise.
        /// </summary>
        private bool ValidateFieldColumnHeaderRange(bool notifyFailure, out int headerRow, out int leftColumn, out int rightColumn)
        {
            headerRow = 0;
            leftColumn = 0;
            rightColumn = 0;

            int cnt = 0;

            foreach (var col in _memberMetaData.FieldColumns)
            {
                C<Range> cellRange;

                if (col.FieldCellReference.TryGetTargetRangeOnSheet(_nativeSheet, out cellRange))
                {
                    using (cellRange)
                    {
                        cnt++;
                        var colNr = cellRange.Com.Column;

                        if (headerRow == 0)
                        {
                            headerRow = cellRange.Com.Row;
                            leftColumn = colNr;
                            rightColumn = colNr;
                        }
                        else
                        {
                            if (colNr < leftColumn)
                                leftColumn = colNr;
                            else if (colNr > rightColumn)
                                rightColumn = colNr;

                            if (cellRange.Com.Row != headerRow)
                            {
                                if (notifyFailure)
                                    throw new Exception("Not all data columns start on the same row in sheet: " + _nativeSheet.Com.Name);

                                return false;
                            }
                        }
                    }
                }
                else
                {
                    if (notifyFailure)
                        throw new Exception($"Field '{col.FieldId}' not found on sheet '{_nativeSheet.Com.Name}'");

                    return false;
                }
            }

            // Consecutive means the span width equals the number of fields. Example: columns 3, 4
            // and 6 give width 4 for 3 fields; two fields in one column also fail.
            if (((rightColumn - leftColumn) + 1) != cnt)
            {
                if (notifyFailure)
                    throw new Exception($"Not all data columns are consecutive on sheet '{_nativeSheet.Com.Name}'");

                return false;
            }

            if (headerRow == 0)
            {
                if (notifyFailure)
                    throw new Exception($"No data columns found on sheet '{_nativeSheet.Com.Name}'");

                return false;
            }

            return true;
        }
    }
}
