/*
 * Workbook event data that handlers can veto by setting Cancel; the managed workbook is optional
 * and stays null when not passed.
 */
using Jalrator.Profit.Office.Client;
using Excel = Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis {
    internal class ManagedWorkbookCancelEventArgs : ManagedWorkbookEventArgs {
        public ManagedWorkbookCancelEventArgs(C<Excel.Workbook> nativeWorkbook, ManagedWorkbook managedWorkbook = null)
            : base(nativeWorkbook, managedWorkbook) {
        }

        public bool Cancel { get; set; }
    }
}
