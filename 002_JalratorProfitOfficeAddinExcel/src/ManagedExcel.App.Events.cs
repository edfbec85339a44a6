/*
 * Attaches or detaches the Excel application events the managed app follows: new workbooks, window
 * activation and deactivation, and the moments before a workbook closes or is saved.
 */
namespace Jalrator.Profit.Office.Addin.Excel
{
    internal partial class ManagedExcelApp
    {
        /// <summary>
        /// Both branches name the same five handlers, so a disconnect removes exactly what a
        /// connect added; a change to one branch must be mirrored in the other.
        /// </summary>
        void ConnectEvents(bool connect)
        {
            if (connect)
            {
                _nativeApplication.NewWorkbook += NativeApplication_NewWorkbook;
                _nativeApplication.WindowActivate += NativeApplication_WindowActivate;
                _nativeApplication.WindowDeactivate += NativeApplication_WindowDeactivate;
                _nativeApplication.WorkbookBeforeClose += NativeApplication_WorkbookBeforeClose;
                _nativeApplication.WorkbookBeforeSave += NativeApplication_WorkbookBeforeSave;
            }
            else
            {
                _nativeApplication.NewWorkbook -= NativeApplication_NewWorkbook;
                _nativeApplication.WindowActivate -= NativeApplication_WindowActivate;
                _nativeApplication.WindowDeactivate -= NativeApplication_WindowDeactivate;
                _nativeApplication.WorkbookBeforeClose -= NativeApplication_WorkbookBeforeClose;
                _nativeApplication.WorkbookBeforeSave -= NativeApplication_WorkbookBeforeSave;
            }
        }
    }
}
