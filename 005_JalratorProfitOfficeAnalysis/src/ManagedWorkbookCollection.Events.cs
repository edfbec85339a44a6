/*
 * Attaches or detaches the four workbook lifecycle handlers on the Excel application that the
 * managed app exposes.
 */
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
  internal partial class ManagedWorkbookCollection
  {
    private void ConnectEvents(bool subscribe)
    {
      Application excel = _managedApp.NativeExcel;
      // Both branches use the same four handlers, so each subscribe needs a matching unsubscribe
      // to leave no handler attached.
      if (subscribe)
      {
        excel.WorkbookOpen += ExcelApp_WorkbookOpen;
        excel.WorkbookActivate += ExcelApp_WorkbookActivate;
        excel.WorkbookDeactivate += ExcelApp_WorkbookDeactivate;
        excel.WorkbookBeforeClose += ExcelApp_WorkbookBeforeClose;
      }
      else
      {
        excel.WorkbookOpen -= ExcelApp_WorkbookOpen;
        excel.WorkbookActivate -= ExcelApp_WorkbookActivate;
        excel.WorkbookDeactivate -= ExcelApp_WorkbookDeactivate;
        excel.WorkbookBeforeClose -= ExcelApp_WorkbookBeforeClose;
      }
    }
  }
}
