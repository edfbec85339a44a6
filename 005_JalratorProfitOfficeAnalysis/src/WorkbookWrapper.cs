/*
 * Holds an Excel workbook together with its environment name, and keeps a cached Name that is read
 * at construction and refreshed after each save. The constructor calls ConnectEvents(true), and
 * disposal calls ConnectEvents(false) before releasing the workbook. IsValidComObject probes the
 * COM object to tell whether the workbook is still open.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
    partial class WorkbookWrapper : DisposableTracker
    {
        private C<Excel.Workbook> _nativeWorkbook;

        private String _name;

        String _environmentName;

        public WorkbookWrapper(C<Excel.Workbook> nativeWorkbook, String environmentName)
        {
            _nativeWorkbook = nativeWorkbook.WrapAsOwner();
            _environmentName = environmentName;
            // Name is cached so that reading it later does not touch COM; Workbook_AfterSave
            // refreshes it because Save As can change the workbook name.
            _name = _nativeWorkbook.Com.Name;
            ConnectEvents(true);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Events are unhooked before the workbook is released, so no handler runs against
                // a released workbook.
                ConnectEvents(false);
                Disposer.Dispose(ref _nativeWorkbook);
            }
            base.Dispose(disposing);
        }

        public String EnvironmentName
        {
            get { return _environmentName; }
        }

        public String Name
        {
            get { return _name; }
        }

        public C<Excel.Workbook> NativeWorkbook
        {
            get { return _nativeWorkbook; }
        }

        private void Workbook_AfterSave(Boolean success)
        {
            _name = _nativeWorkbook.Com.Name;
        }

        /// <summary>
        /// Tests if the workbook is running and the COM object is valid
        /// Implemented as a property access that causes a COM Exception if the workbook is closed
        /// </summary>
        public Boolean IsValidComObject()
        {
            if (_nativeWorkbook != null)
            {
                Boolean result;
                return ExceptionHandler.Try(() => _nativeWorkbook.Com.ReadOnly, out result);
            }
            return false;
        }
    }
}
