/*
 * Carries the name of a closed workbook to event handlers; the name is set once and read-only
 * afterwards.
 */
using System;

namespace Jalrator.Profit.Office.Analysis {
    internal class WorkbookClosedEventArgs : EventArgs {
        private string _workbookName;

        public WorkbookClosedEventArgs(string workbookName) {
            _workbookName = workbookName;
        }

        public string WorkbookName => _workbookName;
    }
}
