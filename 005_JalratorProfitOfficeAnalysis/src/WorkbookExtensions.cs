/*
 * Extension methods over wrapped Excel COM objects that add charts and worksheets, list sheets,
 * worksheets and pivot caches, and find or delete a worksheet. Each Excel collection (Sheets,
 * Worksheets, PivotCaches) is wrapped in a using declaration, so that wrapper is disposed before
 * the method returns. The items taken from a collection are wrapped and handed back in a
 * DisposableList, which the caller must dispose. The ManagedWorkbook overloads forward to its
 * NativeWorkbook.
 */
using Jalrator.Profit.Office.Client;
using Microsoft.CSharp.RuntimeBinder;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

using EX = Microsoft.Office.Interop.Excel;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace Jalrator.Profit.Office.Analysis
{
    internal static partial class WorkbookExtensions
    {
        public static C<EX.Chart> AddChart(this C<EX.Workbook> workbook)
        {
            using var charts = workbook.Com.Charts.Wrap();
            // Charts.Add returns object, so the result is cast to Chart before it is wrapped.
            var chart = (EX.Chart)charts.Com.Add();
            return chart.Wrap();
        }

        public static C<EX.Worksheet> AddWorksheet(this C<EX.Workbook> workbook)
        {
            using var sheets = workbook.Com.Sheets.Wrap();

            var worksheet = (EX.Worksheet)sheets.Com.Add();

            return worksheet.Wrap();
        }

        public static C<EX.Worksheet>? GetActiveWorksheetOrNull(this C<EX.Workbook> workbook)
        {
            // ActiveSheet is typed object and can be a chart sheet. Only a Worksheet is wrapped
            // and returned. Any other object is passed to C.Release and null is returned.
            object result = workbook.Com.ActiveSheet;

            if (result is EX.Worksheet worksheet)
                return worksheet.Wrap();

            C.Release(ref result);
            return null;
        }

        public static DisposableList<C<EX.PivotCache>> GetPivotCaches(this C<EX.Workbook> workbook)
        {
            using var pivotCaches = GetPivotCachesObject(workbook);

            var count = pivotCaches.Com.Count;
            var result = new DisposableList<C<EX.PivotCache>>(count);

            // Excel collections are indexed from 1, so the loop runs from 1 through Count
            // inclusive. For example, Count 3 reads items 1, 2 and 3.
            for (var i = 1; i <= count; i++)
                result.Add(pivotCaches.Com.Item(i).Wrap());

            return result;
        }

        public static C<EX.PivotCaches> GetPivotCachesObject(this C<EX.Workbook> workbook)
            => workbook.Com.PivotCaches().Wrap();

        public static int GetSheetCount(this C<EX.Workbook> workbook)
        {
            using var sheets = workbook.Com.Sheets.Wrap();
            return sheets.Com.Count;
        }

        public static IEnumerable<string> GetSheetNames(this ManagedWorkbook workbook)
            => workbook.NativeWorkbook.GetSheetNames();

        public static IEnumerable<string> GetSheetNames(this C<EX.Workbook> workbook)
        {
            using var sheets = workbook.GetSheets();
            // Items are C<object> because chart sheets are included, so Name is read through
            // dynamic. ToArray forces the names to be read before the using disposes the list. A
            // deferred Select would run only after the list had been disposed.
            return sheets.Select(i => (string)((dynamic)i.Com).Name).ToArray();
        }

        public static DisposableList<C<EX.Worksheet>> GetWorksheets(this ManagedWorkbook workbook)
            => workbook.NativeWorkbook.GetWorksheets();

        /// <summary>
        /// All sheets of the workbook, chart sheets included, each wrapped as owner.
        /// </summary>
        public static DisposableList<C<object>> GetSheets(this C<EX.Workbook> workbook)
        {
            using var sheets = workbook.Com.Sheets.Wrap();
            var count = sheets.Com.Count;
            var result = new DisposableList<C<object>>(count);

            for (var i = 1; i <= count; i++)
                result.Add(C.WrapDynamic(sheets.Com[i]));

            return result;
        }

        /// <summary>
        /// The worksheets of the workbook (no chart sheets), each wrapped as owner.
        /// </summary>
        public static DisposableList<C<EX.Worksheet>> GetWorksheets(this C<EX.Workbook> workbook)
        {
            using var worksheets = workbook.Com.Worksheets.Wrap();
            var count = worksheets.Com.Count;
            var result = new DisposableList<C<EX.Worksheet>>(count);

            for (var i = 1; i <= count; i++)
                result.Add(((EX.Worksheet)worksheets.Com[i]).Wrap());

            return result;
        }

        public static bool TryDelete(this C<EX.Worksheet> sheet)
        {
            try
            {
                // Any exception from Delete is caught and reported as false, and the sheet is left
                // in place.
                using (ExcelTask.Create())
                    sheet.Com.Delete();

                return true;
            }
            catch { }

            return false;
        }

        public static bool TryGetWorksheet(
            this C<EX.Workbook> workbook,
            string sheetName,
            [NotNullWhen(true)] out C<EX.Worksheet>? result)
        {
            using var sheets = workbook.GetWorksheets();

            // When several worksheets match sheetName under EqualsAnyCase, the first one wins.
            // With no match, result stays null.
            result = sheets
                .FirstOrDefault(i => i.Com.Name.EqualsAnyCase(sheetName));

            if (result is not null)
            {
                // The matched element belongs to the list that is disposed when this method exits,
                // so it is passed through WrapAsOwner before it is returned.
                result = result.WrapAsOwner()!;
                return true;
            }

            return false;
        }
    }
}
