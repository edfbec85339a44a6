/*
 * Event data pairing an Excel workbook wrapper with its managed counterpart, which may be null
 * when only the native workbook is known; both values are set once in the constructor and cannot
 * change afterwards.
 */
using Jalrator.Profit.Office.Client;
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis {
    internal class ManagedWorkbookEventArgs : EventArgs {
        public ManagedWorkbookEventArgs(C<Excel.Workbook> nativeWorkbook, ManagedWorkbook managedWorkbook = null) {
            NativeWorkbook = nativeWorkbook;
            ManagedWorkbook = managedWorkbook;
        }

        public ManagedWorkbook ManagedWorkbook { get; private set; }

        public C<Excel.Workbook> NativeWorkbook { get; private set; }
    }
}
