using System;

namespace Jalrator.Profit.Office.Analysis
{
    partial class WorkbookWrapper
    {
        /// <summary>
        /// Private, so the constructor connects only this class's handler; ManagedWorkbook connects
        /// its own handlers itself.
        /// </summary>
        private void ConnectEvents(Boolean connect)
        {
            if (connect)
                _nativeWorkbook.Com.AfterSave += Workbook_AfterSave;
            else
                _nativeWorkbook.Com.AfterSave -= Workbook_AfterSave;
        }
    }
}
