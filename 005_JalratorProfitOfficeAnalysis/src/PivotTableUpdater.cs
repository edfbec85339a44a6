/*
 * Keeps Excel pivot tables in line with the workbook's managed data sheets after data is loaded or
 * cleared. Static entry points build an updater scoped to every data sheet or to one, which walks
 * each worksheet's pivot tables, resolves each cache's source to a sheet name and, when that name
 * is an in-scope data sheet, grows the pivot table's source range to cover the sheet's rows before
 * refreshing it. ClearAllPivotCache first refreshes all non-OLAP caches, collecting tables whose
 * caches fail, then updates all pivot tables. R1C1 letters are cached process-wide; source
 * addresses are cached per updater.
 */
namespace Jalrator.Profit.Office.Analysis {
    using Jalrator.Profit.Office.Client;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Excel = Microsoft.Office.Interop.Excel;

    internal class PivotTableUpdater {
        /// <summary>
        /// Local R1C1 row and column letters, read once from Excel and shared by every updater for
        /// the life of the process.
        /// </summary>
        private static string _rowIdR1C1;
        private static string _columnIdR1C1;

        private ManagedWorkbook _workbook;
        private KeyedDictionary<string, ManagedDataSheet> _dataSheets;
        /// <summary>
        /// Memoized source addresses keyed by data sheet and extendBottomRows flag, so each
        /// combination is computed once per updater.
        /// </summary>
        private Dictionary<Tuple<ManagedDataSheet, bool>, string> _pivotTableDataSourceAddresses;

        /// <summary>
        /// With no single sheet, every data sheet of the workbook is in scope; lookup by sheet name
        /// ignores case.
        /// </summary>
        private PivotTableUpdater(ManagedWorkbook workbook, ManagedDataSheet singleDataSheet = null) {
            _workbook = workbook;
            IEnumerable<ManagedDataSheet> dataSheets;
            if (singleDataSheet == null) {
                dataSheets = workbook.DataSheets;
            } else {
                dataSheets = new ManagedDataSheet[] { singleDataSheet };
            }
            _dataSheets = new KeyedDictionary<string, ManagedDataSheet>(i => i.Name, dataSheets, StringComparer.OrdinalIgnoreCase);
            _pivotTableDataSourceAddresses = new Dictionary<Tuple<ManagedDataSheet, bool>, string>();
        }

        public static void ClearAllPivotCache(ManagedWorkbook workbook) {
            var nativeWorkbook = workbook.NativeWorkbook;
            var namesOnFailedCaches = new HashSet<string>();
            using (var disposables = new DisposableList()) {
                var nativePivotCaches = disposables.Set(nativeWorkbook.GetPivotCachesObject());
                if (nativePivotCaches.Com.Count == 0) {
                    // do not update pivot tables without caches, because no data has been read so far
                    return;
                }
                // OLAP caches are left out. Each round refreshes the listed caches; a cache is
                // retried only when its record count fell but stayed above zero, for example 100
                // to 40 retries while 100 to 0 or 100 to 100 does not. The count strictly drops on
                // every retry, so the loop ends.
                IList<C<Excel.PivotCache>> cachesToTry = disposables.Set(nativeWorkbook.GetPivotCaches()).Where(i => !i.Com.OLAP).ToArray();
                while (cachesToTry.Count > 0) {
                    // contains caches that are partially cleared: the new caches are updated again
                    var nextCachesToTry = new List<C<Excel.PivotCache>>();

                    foreach (var pivotCache in cachesToTry) {
                        int countBefore = pivotCache.Com.RecordCount;
                        bool refreshed = TryClearPivotCache(pivotCache);
                        if (refreshed) {
                            var countAfter = pivotCache.Com.RecordCount;
                            if (countAfter > 0 && countAfter < countBefore) {
                                nextCachesToTry.Add(pivotCache);
                            }
                        } else {
                            // get view names that cannot be refreshed
                            AddRelatedPivotTableNames(nativeWorkbook, pivotCache, namesOnFailedCaches);
                        }
                    }
                    cachesToTry = nextCachesToTry;
                }
            }
            // Pivot tables are updated even when some caches failed; the failure is reported only
            // afterwards, listing the affected tables or cache indexes.
            UpdateAllPivotTables(workbook);
            if (namesOnFailedCaches.Count > 0) {
                // in the AfterClear support we want to know whether all caches are cleared
                throw new MessageException(SR.ClearingPivotCachesFailed(string.Join(", ", namesOnFailedCaches)));
            }
        }

        public static void UpdateAllPivotTables(ManagedWorkbook workbook) {
            var updater = new PivotTableUpdater(workbook);
            updater.UpdateAllPivotTables();
        }

        public static void UpdateDataSheetPivotTables(ManagedDataSheet dataSheet) {
            var updater = new PivotTableUpdater(dataSheet.ManagedWorkbook, dataSheet);
            updater.UpdateAllPivotTables();
        }

        /// <summary>
        /// Finds every pivot table on every worksheet that uses the cache, matched by cache index;
        /// when none does, the cache index itself is recorded so a failed cache is never left
        /// unnamed.
        /// </summary>
        private static void AddRelatedPivotTableNames(C<Excel.Workbook> workbook, C<Excel.PivotCache> pivotCache, ICollection<string> names) {
            int cacheIndex = pivotCache.Com.Index;
            bool pivotTableFound = false;
            using (var disposables = new DisposableList()) {
                var nativeWorksheets = disposables.Set(workbook.GetWorksheets());
                foreach (var sheet in nativeWorksheets) {
                    var nativePivotTables = disposables.Set(sheet.GetPivotTables());
                    foreach (var pivotTable in nativePivotTables) {
                        if (pivotTable.Com.CacheIndex == cacheIndex) {
                            names.Add(SR.PivotTableReferenceText(pivotTable.Com.Name, sheet.Com.Name));
                            pivotTableFound = true;
                        }
                    }
                }
            }
            if (!pivotTableFound) {
                names.Add(SR.PivotCacheReferenceText(cacheIndex));
            }
        }

        /// <summary>
        /// Returns the source address strings of a cache: the string for a database source, the
        /// first element for a one-dimensional consolidation array, and the first column of each
        /// row for a two-dimensional one. Any other source type or shape yields an empty array, so
        /// the caller skips the cache.
        /// </summary>
        private static IEnumerable<string> GetPivotCacheDataSourceReferences(C<Excel.PivotCache> cache) {
            switch (cache.Com.SourceType) {
            case Excel.XlPivotTableSourceType.xlDatabase:
                if (cache.Com.SourceData is string dataSource) {
                    return new[] { dataSource };
                }
                break;
            case Excel.XlPivotTableSourceType.xlConsolidation:
                object sourceData = cache.Com.SourceData;
                if (sourceData is object[] array) {
                    // excel turns a string into { link, string }
                    var normalized = new NormalizedArray(array);
                    return new[] { (string)normalized[0] };
                }
                if (sourceData is object[,] array2) {
                    var normalized = new NormalizedArray2(array2);
                    // The row count is the normalized upper bound plus one, so bounds are treated
                    // as zero-based.
                    int count = normalized.UpperBound0 + 1;
                    var result = new string[count];
                    for (int i = 0; i < count; i++) {
                        result[i] = (string)normalized[i, 0];
                    }
                    return result;
                }
                break;
            }
            return new string[0];
        }

        /// <summary>
        /// The address is computed once per data sheet and extendBottomRows value.
        /// </summary>
        private string GetPivotTableDataSourceAddress(ManagedDataSheet dataSheet, bool extendBottomRows) {
            // Only the address string is stored; the range used to compute it is disposed straight
            // away.
            if (!_pivotTableDataSourceAddresses.TryGetValue(Tuple.Create(dataSheet, extendBottomRows), out var address)) {
                using (var bodyRange = dataSheet.GetPivotTableDataSourceRange(extendBottomRows)) {
                    address = GetPivotTableDatSourceAddress(bodyRange);
                }
                _pivotTableDataSourceAddresses.Add(Tuple.Create(dataSheet, extendBottomRows), address);
            }
            return address;
        }

        /// <summary>
        /// Builds an absolute R1C1 address for the range and passes it to the sheet's
        /// GetFullAddress. The letters come from cell (1,1) addressed relative to itself, which
        /// reduces to the two local letters such as RC; any other length throws. For a range
        /// starting at row 5, column 2 with 10 rows and 3 columns the result is R5C2:R14C4.
        /// </summary>
        private static string GetPivotTableDatSourceAddress(C<Excel.Range> range) {
            using (var sheet = range.GetWorkSheet()) {
                if (_rowIdR1C1 == null) {
                    using (var firstCell = sheet.GetRange(1, 1)) {
                        var address = firstCell.Com.get_AddressLocal(false, false, Excel.XlReferenceStyle.xlR1C1);
                        if (address.Length != 2) {
                            throw new Exception("Expected row/column ids: " + address);
                        }
                        _rowIdR1C1 = address.Substring(0, 1);
                        _columnIdR1C1 = address.Substring(1, 1);
                    }
                }
                var firstRow = range.Com.Row;
                var lastRow = firstRow + range.GetRowCount() - 1;
                var firstColumn = range.Com.Column;
                var lastColumn = firstColumn + range.GetColumnCount() - 1;
                var addressR1C1 = _rowIdR1C1 + firstRow + _columnIdR1C1 + firstColumn + ":" + _rowIdR1C1 + lastRow + _columnIdR1C1 + lastColumn;
                return sheet.GetFullAddress(addressR1C1);
            }
        }

        private static bool TryClearPivotCache(C<Excel.PivotCache> pivotCache) {
            // MissingItemsLimit solves the "column field name expected error" and conditional formatting issues
            var saveMissingItemsLimit = pivotCache.Com.OLAP ? Excel.XlPivotTableMissingItems.xlMissingItemsNone : pivotCache.Com.MissingItemsLimit;
            if (saveMissingItemsLimit != Excel.XlPivotTableMissingItems.xlMissingItemsNone) {
                pivotCache.Com.MissingItemsLimit = Excel.XlPivotTableMissingItems.xlMissingItemsNone;
            }
            try {
                pivotCache.Com.Refresh();
                return true;
            } catch (Exception e) {
                e = new Exception("Failed to refresh cache: " + pivotCache.Com.Index, e);
                ExceptionHandlerEventLog.Handle(e);
                return false;
            } finally {
                if (saveMissingItemsLimit != Excel.XlPivotTableMissingItems.xlMissingItemsNone) {
                    pivotCache.Com.MissingItemsLimit = saveMissingItemsLimit;
                }
            }
        }

        /// <summary>
        /// Returns the worksheet name a source address points to. An address with an explicit sheet
        /// yields that name; one without is looked up as a workbook name and resolved through its
        /// target range's worksheet. Null, unparseable or unresolvable addresses return false.
        /// </summary>
        private bool TryGetDataSourceSheetName(string dataSource, out string sheetName) {
            if (dataSource != null && RangeReference.TryParseTargetAddress(dataSource, out sheetName, out var range)) {
                if (sheetName == null) {
                    if (_workbook.TryGetNamedRange(range, out var name)) {
                        using (var disposables = new DisposableList()) {
                            disposables.Add(name);
                            var nativeRange = name.Com.RefersToRange.Wrap(disposables);
                            var nativeWorksheet = nativeRange.GetWorkSheet();
                            disposables.Add(nativeWorksheet);
                            sheetName = nativeWorksheet.Com.Name;
                            return true;
                        }
                    }
                }
                return sheetName != null;
            } else {
                sheetName = null;
                return false;
            }
        }

        private void UpdateAllPivotTables() {
            using (var nativeWorksheets = _workbook.GetWorksheets()) {
                foreach (var nativeWorksheet in nativeWorksheets) {
                    UpdatePivotTablesOnSheet(nativeWorksheet);
                }
            }
        }

        /// <summary>
        /// The tag decides the mode: the extended tag sets both extend and extendBottomRows, the
        /// not-extended tag sets extend only, and any other tag leaves the source untouched unless
        /// it overlaps the data range and starts on its header row.
        /// </summary>
        private void UpdateDataSheetPivotTable(C<Excel.PivotTable> pivotTable, ManagedDataSheet dataSheet) {
            var extendBottomRows = pivotTable.Com.Tag == ManagedDataSheet.DataSheetPivotTableExtendedTag;
            var extend = extendBottomRows || pivotTable.Com.Tag == ManagedDataSheet.DataSheetPivotTableNotExtendedTag;
            using (var nativePivotCache = pivotTable.Com.PivotCache().Wrap()) {
                if (nativePivotCache.Com.SourceType == Excel.XlPivotTableSourceType.xlDatabase) {
                    var dataSource = pivotTable.Com.SourceData as string;
                    if (!string.IsNullOrEmpty(dataSource)) {
                        using (var disposables = new DisposableList()) {
                            C<Excel.Range> range = null;
                            C<Excel.Name> name = null;
                            // A source with a colon is treated as a range address, anything else
                            // as a workbook name.
                            if (dataSource.IndexOf(':') >= 0) {
                                if (_workbook.TryGetRange(dataSource, true, out range)) {
                                    disposables.Add(range);
                                }
                            } else {
                                if (_workbook.TryGetNamedRange(dataSource, out name)) {
                                    disposables.Add(name);
                                    range = disposables.Set(name.Com.RefersToRange.Wrap());
                                }
                            }

                            if (range != null && dataSheet.TryGetDataRangeWithHeader(out var dataRangeWithHeader)) {
                                disposables.Set(dataRangeWithHeader);

                                // Only sources whose top row matches the data range's header row
                                // are adjusted; a source starting elsewhere keeps its address.
                                if (range.Com.Row == dataRangeWithHeader.Com.Row) {
                                    if (extend || range.IntersectsWith(dataRangeWithHeader)) {
                                        int dataSheetRowCount = dataRangeWithHeader.GetRowCount();
                                        int dataSourceRowCount = range.GetRowCount();
                                        // Sources are only grown, never shrunk; for example 11
                                        // source rows against 21 data rows add 10 rows at the
                                        // bottom.
                                        if (dataSourceRowCount < dataSheetRowCount) {
                                            var newDataSource = disposables.Set(range.GetAdjustedRange(bottomRows: dataSheetRowCount - dataSourceRowCount));
                                            // A named source is grown by rewriting the name, so
                                            // the pivot table keeps referring to the name; tagged
                                            // tables take the data sheet's own source range, and
                                            // others the adjusted range.
                                            if (name != null) {
                                                name.Com.RefersTo = newDataSource.GetFullAddress(true);
                                            } else if (extend) {
                                                pivotTable.Com.SourceData = GetPivotTableDataSourceAddress(dataSheet, extendBottomRows);
                                            } else {
                                                pivotTable.Com.SourceData = GetPivotTableDatSourceAddress(newDataSource);
                                            }
                                        }
                                    }
                                }
                            } else if (extend) {
                                pivotTable.Com.SourceData = GetPivotTableDataSourceAddress(dataSheet, extendBottomRows);
                            }
                        }
                    }
                }
            }
            // Every pivot table reaching this point is refreshed, whatever happened to its source;
            // on failure the application's calculation mode is attached to the exception data
            // before rethrowing.
            try {
                pivotTable.Com.RefreshTable();
            } catch(Exception e) {
                e.Data["Application.Calculation"] = _workbook.ManagedApp.NativeExcel.Calculation.ToString();
                throw;
            }
        }

        private void UpdatePivotTable(C<Excel.PivotTable> pivotTable, C<Excel.Worksheet> pivotTableSheet) {
            using (var nativePivotCache = pivotTable.Com.PivotCache().Wrap()) {
                var dataSources = GetPivotCacheDataSourceReferences(nativePivotCache);
                // Only the first source that resolves to an in-scope data sheet triggers an
                // update, so each table is refreshed at most once; tables on other sources are
                // left alone. Failures are rethrown with the table, sheet and data sheet names.
                foreach (var dataSource in dataSources) {
                    if (TryGetDataSourceSheetName(dataSource, out var dataSheetName)) {
                        if (_dataSheets.TryGetValue(dataSheetName, out var dataSheet)) {
                            try {
                                UpdateDataSheetPivotTable(pivotTable, dataSheet);
                            } catch (Exception e) {
                                var message = $"Failed to update pivottable '{pivotTable.Com.Name}' on sheet '{pivotTableSheet.Com.Name}', which is based on data sheet '{dataSheet.Name}'.";
                                throw new Exception(message, e);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each pivot table on the sheet is handled in turn; an exception stops the walk for this
        /// sheet and all later ones.
        /// </summary>
        private void UpdatePivotTablesOnSheet(C<Excel.Worksheet> sheet) {
            using (var nativePivotTables = sheet.GetPivotTables()) {
                foreach (var nativePivotTable in nativePivotTables) {
                    UpdatePivotTable(nativePivotTable, sheet);
                }
            }
        }
    }
}
