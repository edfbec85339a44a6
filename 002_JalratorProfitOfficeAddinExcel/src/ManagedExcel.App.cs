/*
 * Wraps the Excel application and keeps one ManagedWorkbook wrapper per workbook full name, kept
 * in step with Excel's window and workbook events. The constructor hooks the events, and
 * Initialize then registers a workbook that was already open at startup. Window activation adds a
 * new wrapper or re-announces a known one. Window deactivation drops wrappers whose file is no
 * longer open. The before-close and before-save handlers forward to the matching wrapper. Once an
 * in-place workbook activates, every wrapper and the main ribbon are disposed, and from then on
 * each handler returns at once.
 */
namespace Jalrator.Profit.Office.Addin.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    using Jalrator.Profit.Office.Addin.Client;

    using Excel = Microsoft.Office.Interop.Excel;

    internal partial class ManagedExcelApp : BaseManagedApplication
    {
        /// <summary>
        /// Native COM references owned here; Dispose releases them and sets them to null.
        /// </summary>
        Excel.Application _nativeApplication;
        Excel.Workbooks _nativeWorkbooks;

        // Multiple Workbooks can be open in Excel. Keep track of all of them.
        readonly List<ManagedWorkbook> _managedWorkbooks;

        /// <summary>
        /// Set when an in-place workbook activates; nothing here resets it, so from then on the
        /// window and workbook handlers do nothing.
        /// </summary>
        bool _embedded;

        #region Constructors

        public ManagedExcelApp(Excel.Application nativeApplication)
        {
            _nativeApplication = nativeApplication;
            _nativeWorkbooks = _nativeApplication.Workbooks;

            _managedWorkbooks = new List<ManagedWorkbook>();

            // Dispose calls the same method with false, so the handlers are unhooked before the
            // COM objects are released.
            ConnectEvents(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking first stops handlers from running against the references released
                // below.
                ConnectEvents(false);

                MarshalHelper.Release(_nativeApplication);
                MarshalHelper.Release(_nativeWorkbooks);
                foreach (ManagedWorkbook managedWorkbook in _managedWorkbooks)
                {
                    managedWorkbook.Dispose();
                }

                _nativeApplication = null;
                _nativeWorkbooks = null;
            }
        }

        #endregion

        public void Initialize()
        {
            ValidateInitialWorkbook();
        }

        public override IManagedItem ActiveManagedItem
        {
            get
            {
                // Returns null without touching COM when no workbook is tracked.
                if (!_managedWorkbooks.Any())
                    return null;

                // Null when no workbook is active; the finally releases this reference whichever
                // branch returns.
                Excel.Workbook activeWorkbook = _nativeApplication.ActiveWorkbook;
                try
                {
                    // Matching is by FullName, not by object identity, because Excel hands out a
                    // new wrapper object on each access.
                    if (TryGetManagedWorkbook(activeWorkbook, out ManagedWorkbook managedWorkbook))
                    {
                        return managedWorkbook;
                    }
                    else
                    {
                        return null;
                    }
                }
                finally
                {
                    if (activeWorkbook != null)
                        MarshalHelper.Release(activeWorkbook);
                }
            }
        }

        public bool Embedded
        {
            get => _embedded;
            set => _embedded = value;
        }

        #region Private methods

        void NativeApplication_NewWorkbook(Excel.Workbook nativeWorkbook)
        {
            OnOpenWorkbook(nativeWorkbook);
        }

        void NativeApplication_WindowActivate(Excel.Workbook nativeWorkbook, Excel.Window nativeWindow)
        {
            if (Embedded)
                return;

            // A workbook hosted inside another document stops all tracking for the rest of the
            // session.
            if (nativeWorkbook.IsInplace)
            {
                if (_managedWorkbooks.Any())
                    _managedWorkbooks.ForEach(x => x.Dispose());

                Globals.Ribbons.MainRibbon.Dispose();
                Embedded = true;
                return;
            }

            // A known workbook is re-announced so listeners follow the active document, and its
            // event reference is released. An unknown one is not released here, because the new
            // wrapper keeps it.
            if (TryGetManagedWorkbook(nativeWorkbook, out ManagedWorkbook managedWorkbook))
            {
                OnManagedItemOpened(managedWorkbook, EventArgs.Empty);
                MarshalHelper.Release(nativeWorkbook);
            }
            else
            {
                OnOpenWorkbook(nativeWorkbook);
            }

            MarshalHelper.Release(nativeWindow);
        }

        void NativeApplication_WindowDeactivate(Excel.Workbook nativeWorkbook, Excel.Window nativeWindow)
        {
            if (Embedded)
                return;

            // A closed workbook is gone from Workbooks by now. Stale wrappers are pruned here
            // rather than in WorkbookBeforeClose, where the close can still be cancelled.
            ValidateClosedWorkbooks();

            MarshalHelper.Release(nativeWorkbook);
            MarshalHelper.Release(nativeWindow);
        }

        void NativeApplication_WorkbookBeforeClose(Excel.Workbook nativeWorkbook, ref bool cancel)
        {
            try
            {
                if (Embedded)
                    return;

                if (TryGetManagedWorkbook(nativeWorkbook, out ManagedWorkbook managedWorkbook))
                {
                    // The wrapper may prompt the user and set cancel to keep the workbook open.
                    managedWorkbook.OnClose(ref cancel);
                }

            }
            finally
            {
                MarshalHelper.Release(nativeWorkbook);
            }
        }

        void NativeApplication_WorkbookBeforeSave(Excel.Workbook nativeWorkbook, bool saveAsUi, ref bool cancel)
        {
            try
            {
                if (Embedded)
                    return;

                // Only workbooks loaded with settings start an update, and not when Excel shows
                // the Save As dialog (saveAsUi true).
                if (TryGetManagedWorkbook(nativeWorkbook, out ManagedWorkbook managedWorkbook)
                    && managedWorkbook.DocumentSettings != null
                    && !saveAsUi)
                {
                    // Runs the command off the event handler's thread, passing true, whereas
                    // OnClose passes false.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        AppCommands.UpdateInProfitCommand.Execute(true);
                    });
                }
            }
            finally
            {
                MarshalHelper.Release(nativeWorkbook);
            }
        }

        /// <summary>
        /// Actions to perform when a workbook opens or creates new.
        /// </summary>
        void OnOpenWorkbook(Excel.Workbook nativeWorkbook)
        {
            // Duplicate guard: a FullName already tracked is ignored, so repeated events never
            // create a second wrapper.
            if (_managedWorkbooks.Any(x => x.FullName == nativeWorkbook.FullName))
                return;

            // The wrapper takes over nativeWorkbook and releases it in its own Dispose.
            var managedWorkbook = ManagedWorkbook.Create(this, nativeWorkbook);
            AddManagedWorkbook(managedWorkbook);

            OnManagedItemOpened(managedWorkbook, EventArgs.Empty);
        }

        void AddManagedWorkbook(ManagedWorkbook managedWorkbook)
        {
            _managedWorkbooks.Add(managedWorkbook);
        }

        /// <summary>
        /// Get the ManagedWorkbook by checking that it is still in the the list
        /// of open workbooks. If not, null is returned.
        /// </summary>
        bool TryGetManagedWorkbook(Excel.Workbook nativeWorkbook, out ManagedWorkbook managedWorkbook)
        {
            // Compares case-sensitively, while ValidateClosedWorkbooks ignores case.
            managedWorkbook = _managedWorkbooks.FirstOrDefault(workbook => workbook.FullName == nativeWorkbook.FullName);
            return managedWorkbook != null;
        }

        /// <summary>
        /// Get the ManagedWorkbooks that are still not in the the list of open workbooks.
        /// </summary>
        void ValidateClosedWorkbooks()
        {
            var workbookNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Excel collections are 1-based, hence n + 1: with Count 3, items 1, 2 and 3 are read.
            var workbooksCount = _nativeWorkbooks.Count;
            for (int n = 0; n < workbooksCount; n++)
            {
                workbookNames.Add(_nativeWorkbooks[n + 1].FullName);
            }

            // Walks backwards so RemoveAt never shifts entries not yet visited. An empty FullName,
            // which FullName returns when the read fails, is always removed.
            for (int index = _managedWorkbooks.Count - 1; index >= 0; index--)
            {
                string workbookName = _managedWorkbooks[index].FullName;
                if (string.IsNullOrEmpty(workbookName) || !workbookNames.Contains(workbookName))
                {
                    _managedWorkbooks.RemoveAt(index);
                }
            }
        }

        void ValidateInitialWorkbook()
        {
            Excel.Workbooks workbooks = _nativeApplication.Workbooks;
            // When two or more workbooks are open at startup, none is registered here; they are
            // left for WindowActivate.
            if (workbooks.Count == 1)
            {
                this.OnOpenWorkbook(workbooks[1]);
            }

            MarshalHelper.Release(workbooks);
        }

        #endregion
    }
}
