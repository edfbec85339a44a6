/*
 * Wraps the Excel Application object: it connects the application's events, owns the managed
 * workbook collection and forwards sheet, workbook and validation notifications to subscribers.
 * Create builds the instance and runs Initialize, which stores the application, connects events
 * and creates the collection; a failure there disposes the partial instance and rethrows. The
 * interactive flag chooses the progress UI and the exception handler chain. On disposal events are
 * disconnected, Disposing is raised, then the workbook collection is disposed.
 */
using System;
using System.Globalization;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Jalrator.Profit.Office.Analysis
{
    internal partial class ManagedExcelApp : DisposableTracker, IDisposingNotifier
    {
        /// <summary>
        /// Cached major version of Excel; 0 means not read yet.
        /// </summary>
        private int _version;
        private Application _nativeExcel;
        private ManagedWorkbookCollection _managedWorkbooks;
        private bool _isInteractive;

        public event EventHandler Disposing;
        public event EventHandler DataSheetValidationCompleted;
        public event EventHandler ActiveWorkbookCategoryCountChanged;
        public event EventHandler ActiveSheetChanged;

        #region Construction / Destruction

        private ManagedExcelApp()
        {
            // The setter acts only on change, and the field starts false, so this installs the
            // interactive exception handler.
            IsInteractive = true;
        }

        /// <summary>
        /// The finalizer path skips event disconnection and workbook disposal, which run only when
        /// disposing.
        /// </summary>
        ~ManagedExcelApp()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // Events are disconnected whether or not anyone is subscribed to Disposing.
                ConnectEvents(false);
                if (Disposing is object)
                {
                    Disposing(this, EventArgs.Empty);
                }

                Disposer.Dispose(ref _managedWorkbooks);
            }
        }

        public static ManagedExcelApp Create(Application excelApp)
        {
            var managedApp = new ManagedExcelApp();

            try
            {
                managedApp.Initialize(excelApp);
            }
            catch
            {
                // Disposes the partly initialized instance before rethrowing.
                managedApp.Dispose();
                throw;
            }

            return managedApp;
        }

        #endregion

        /// <summary>
        /// Runs work with a progress dialog when interactive and a handler without UI otherwise; a
        /// new ProgressTask is used when none is given.
        /// </summary>
        public ProgressTaskResult ExecuteProgressTask(Action<ProgressTask> work, ProgressTask progressTask = null)
        {
            if (progressTask == null)
                progressTask = new ProgressTask();

            IProgressHandler progressHandler;

            if (IsInteractive)
                progressHandler = new ProgressDialog(progressTask);
            else
                progressHandler = new ProgressVoidHandler(progressTask);

            return progressHandler.Execute(work);
        }

        public int GetWorkbookCount()
        {
            using (var workbooks = C.Wrap(_nativeExcel.Workbooks))
            {
                return workbooks.Com.Count;
            }
        }

        public void ValidateIsInteractive(ManagedWorkbook managedWorkbook)
        {
            // Interactive unless the workbook's startup info marks it unattended; a null workbook
            // or null startup info counts as interactive.
            IsInteractive = managedWorkbook is null || managedWorkbook.StartupInfo is null || !managedWorkbook.StartupInfo.IsUnattended;
        }

        public WorkbookWrapper ActiveDisconnectedWorkbook => _managedWorkbooks.ActiveDisconnectedWorkbook;
        public ManagedDataSheet ActiveManagedDataSheet => ActiveManagedWoorkbook?.ActiveManagedDataSheet;
        public ManagedWorkbook ActiveManagedWoorkbook => _managedWorkbooks.ActiveManagedWoorkbook;
        public bool IsInProtectedView => _nativeExcel.IsInProtectedView();

        public bool IsInteractive
        {
            get { return _isInteractive; }
            set
            {
                if (value != _isInteractive)
                {
                    _isInteractive = value;
                    ValidateExceptionHandler();
                }
            }
        }

        /// <summary>
        /// Probes Excel by writing its Interactive property: it is set to true and restored to
        /// false if it was false. Any exception from that write means locked; when the state cannot
        /// be read, nothing is written and false is returned.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                try
                {
                    // Dirty hack to avoid problems with checking Excel state when opening workbook
                    if (_managedWorkbooks.IsOpeningWorkbook) return false;

                    bool? wasInteractive = _nativeExcel.GetInteractiveState();

                    if (wasInteractive.HasValue)
                    {
                        _nativeExcel.Interactive = true;
                        if (!wasInteractive.Value)
                            _nativeExcel.Interactive = false;
                    }

                    return false;
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        public ManagedWorkbookCollection ManagedWorkbooks => _managedWorkbooks;
        public Application NativeExcel => _nativeExcel;

        public int Version
        {
            // Reads the version string with invariant culture and truncates it. Example: "16.0"
            // gives 16.
            get { return _version == 0 ? (_version = (int)decimal.Parse(_nativeExcel.Version, CultureInfo.InvariantCulture)) : _version; }
        }

        #region Notification

        internal void NotifyActiveSheetChanged(object sheet)
        {
            if (ActiveSheetChanged is object)
                ActiveSheetChanged(sheet, EventArgs.Empty);
        }

        internal void NotifyActiveWorkbookCategoryCountChanged(ManagedWorkbook managedWorkbook)
        {
            if (ActiveWorkbookCategoryCountChanged is object)
                ActiveWorkbookCategoryCountChanged(managedWorkbook, EventArgs.Empty);
        }

        internal void NotifyDataSheetValidationCompleted(object managedDataSheetOrWorkbook)
        {
            if (DataSheetValidationCompleted is object)
                DataSheetValidationCompleted(managedDataSheetOrWorkbook, EventArgs.Empty);
        }

        #endregion

        #region Events

        private void NativeExcel_SheetActivate(object sheet)
        {
            // The wrapper releases the sheet's COM reference after subscribers have been notified.
            using (var managedSheet = C.Wrap(sheet))
            {
                NotifyActiveSheetChanged(managedSheet.Com);
            }
        }

        #endregion

        private void Initialize(Application excelApp)
        {
            _nativeExcel = excelApp;
            ConnectEvents(true);
            _managedWorkbooks = ManagedWorkbookCollection.Create(this);
        }

        /// <summary>
        /// Interactive mode chains event log logging with a WPF handler titled with the application
        /// title; otherwise only the event log handler is installed.
        /// </summary>
        private void ValidateExceptionHandler()
        {
            if (_isInteractive)
            {
                ExceptionHandler.Handler = new ExceptionHandlerChain(new ExceptionHandlerEventLog(), new ExceptionHandlerWpf(SR.ApplicationTitle));
            }
            else
            {
                ExceptionHandler.Handler = new ExceptionHandlerEventLog();
            }
        }
    }
}
