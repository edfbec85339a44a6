/*
 * Lists the open workbooks as wrapped references, and attaches or detaches the application's
 * sheet-activation handler.
 */
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
    internal partial class ManagedExcelApp
    {
        /// <summary>
        /// Every open workbook, each wrapped as owner; disposing the list releases them.
        /// </summary>
        public DisposableList<C<Workbook>> GetWorkbooks()
        {
            // The wrapper around the Workbooks collection is disposed when the block ends. The
            // workbook wrappers placed in the result stay with the caller.
            using (var workbooks = C.Wrap(_nativeExcel.Workbooks))
            {
                int count = workbooks.Com.Count;
                // The count is read once. Its value sets the list capacity and the loop bound.
                var result = new DisposableList<C<Workbook>>(count);

                // Excel collections are 1-based.
                for (int i = 1; i <= count; i++)
                    result.Add(C.Wrap(workbooks.Com[i]));

                return result;
            }
        }

        private void ConnectEvents(bool connect)
        {
            if (connect)
                _nativeExcel.SheetActivate += NativeExcel_SheetActivate;
            else
                _nativeExcel.SheetActivate -= NativeExcel_SheetActivate;
        }
    }
}
