/*
 * Extension methods that read and set Excel's Interactive flag without letting exceptions escape,
 * and check whether any protected-view window is open.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System.Globalization;

    using Excel = Microsoft.Office.Interop.Excel;
    
    using Jalrator.Profit.Office;
    using Jalrator.Profit.Office.Client;

    static class ExcelAppExtensions
    {
        /// <summary>
        /// Returns null instead of throwing when the Interactive property cannot be read.
        /// </summary>
        public static bool? GetInteractiveState(this Excel.Application nativeExcelApp)
        {
            try
            {
                return nativeExcelApp.Interactive;
            }
            catch
            {
                return null;
            }
        }

        public static bool IsInProtectedView(this Excel.Application excelApp)
        {
            // The invariant culture lets a version string such as "16.0" parse whatever the local
            // decimal separator is.
            if (decimal.Parse(excelApp.Version, CultureInfo.InvariantCulture) < 13) return false; // No protected view before version 13 (Excel 2007 and earlier).

            // The wrapper is disposed once the window count has been read.
            using (var viewingWindows = excelApp.ProtectedViewWindows.Wrap())
            {
                return viewingWindows.Com.Count > 0;
            }
        }

        /// <summary>
        /// Any exception from the assignment is swallowed and reported as false; true means the
        /// value was set.
        /// </summary>
        public static bool SetInteractiveState(this Excel.Application nativeExcelApp, bool interactive)
        {
            try
            {
                nativeExcelApp.Interactive = interactive;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
