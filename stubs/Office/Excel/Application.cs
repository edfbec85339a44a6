// Stand-in for the Office host API: Excel's Application and Workbooks (Microsoft.Office.Interop.Excel),
// an in-memory Excel that opens, activates, saves and closes workbooks and raises the application
// events while EnableEvents is true.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_SheetActivateEventHandler(object Sh);

    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);

    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

    public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);

    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);

    /// <summary>
    /// One Excel instance; <c>new Application()</c> starts it without workbooks.
    /// </summary>
    public partial class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
            WorksheetFunction = new WorksheetFunction();
            ProtectedViewWindows = new ProtectedViewWindows();
            Interactive = true;
            DisplayAlerts = true;
            EnableEvents = true;
            EnableLargeOperationAlert = true;
            ScreenUpdating = true;
            Cursor = XlMousePointer.xlDefault;
            Calculation = XlCalculation.xlCalculationAutomatic;
        }

        public event AppEvents_SheetActivateEventHandler SheetActivate;

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;

        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

        public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;

        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;

        public Workbook ActiveWorkbook { get; private set; }

        public XlCalculation Calculation { get; set; }

        public XlMousePointer Cursor { get; set; }

        public bool DisplayAlerts { get; set; }

        public bool EnableEvents { get; set; }

        public bool EnableLargeOperationAlert { get; set; }

        public bool Interactive { get; set; }

        /// <summary>
        /// The stand-in has no protected view: the collection stays empty.
        /// </summary>
        public ProtectedViewWindows ProtectedViewWindows { get; private set; }

        /// <summary>
        /// The stand-in never works on its own, so it is always ready.
        /// </summary>
        public bool Ready
        {
            get { return true; }
        }

        public bool ScreenUpdating { get; set; }

        public string Version
        {
            get { return "16.0"; }
        }

        public Workbooks Workbooks { get; private set; }

        public WorksheetFunction WorksheetFunction { get; private set; }

        /// <summary>
        /// Closes every workbook without saving, the active one last, so no other is activated.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.Cast<Workbook>().OrderBy(i => i == ActiveWorkbook).ToArray())
            {
                workbook.Close(false);
            }

            Console.WriteLine("[Excel] quit");
        }

        /// <summary>
        /// Workbooks of the stand-in hold no VBA: a macro run by name is printed with its arguments.
        /// </summary>
        public object Run(object Macro, object Arg1 = null, object Arg2 = null)
        {
            Console.WriteLine("[Excel] ran macro " + Macro + string.Concat(new[] { Arg1, Arg2 }.Where(a => a != null).Select(a => " " + a)));
            return null;
        }

        /// <summary>
        /// The stand-in keeps no undo history, so there is nothing to undo.
        /// </summary>
        public void Undo()
        {
        }

        internal void Activate(Workbook workbook)
        {
            Workbook previous = ActiveWorkbook;
            if (previous == workbook)
            {
                return;
            }

            if (previous != null && EnableEvents)
            {
                WorkbookDeactivate?.Invoke(previous);
                if (workbook != null)
                {
                    // A closing workbook's window goes once the workbook is closed (Workbook.Close).
                    OnWindowDeactivate(previous);
                }
            }

            ActiveWorkbook = workbook;
            if (workbook != null && EnableEvents)
            {
                WorkbookActivate?.Invoke(workbook);
                OnWindowActivate(workbook);
            }
        }

        internal bool OnWorkbookBeforeClose(Workbook workbook)
        {
            bool cancel = false;
            if (EnableEvents)
            {
                WorkbookBeforeClose?.Invoke(workbook, ref cancel);
            }

            return cancel;
        }

        internal void OnSheetActivate(object sheet)
        {
            if (EnableEvents)
            {
                SheetActivate?.Invoke(sheet);
            }
        }

        internal void OnWorkbookOpen(Workbook workbook)
        {
            if (EnableEvents)
            {
                WorkbookOpen?.Invoke(workbook);
            }
        }

        internal void Removed(Workbook workbook)
        {
            // Workbook.Close has already deactivated it when events are on.
            if (ActiveWorkbook == workbook || ActiveWorkbook == null)
            {
                // The next workbook becomes active, as in Excel.
                ActiveWorkbook = null;
                if (Workbooks.Count > 0)
                {
                    Activate(Workbooks[Workbooks.Count]);
                }
            }
        }
    }

    /// <summary>
    /// The open workbooks; items are 1-based, or looked up by name.
    /// </summary>
    public partial class Workbooks : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Workbook> _items = new List<Workbook>();
        private int _newCount;

        internal Workbooks(Application application)
        {
            _application = application;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Workbook this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return _items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new COMException("Subscript out of range");
                }

                int index = Convert.ToInt32(Index);
                if (index < 1 || index > _items.Count)
                {
                    throw new COMException("Subscript out of range");
                }

                return _items[index - 1];
            }
        }

        /// <summary>
        /// A new, unsaved workbook with one sheet, which becomes the active workbook.
        /// </summary>
        public Workbook Add(object Template = null)
        {
            _newCount++;
            var workbook = new Workbook(_application, "Book" + _newCount, null);
            _items.Add(workbook);
            Console.WriteLine("[Excel] new workbook " + workbook.Name);
            _application.OnNewWorkbook(workbook);
            workbook.Activate();
            return workbook;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Opens a workbook file (a package written by the stand-in; an unknown package opens with
        /// one empty sheet and its custom document properties), raises WorkbookOpen and activates
        /// it unless a WorkbookOpen handler closed it.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            string fullName = Path.GetFullPath(Filename);
            Workbook open = _items.FirstOrDefault(i => string.Equals(i.FullName, fullName, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                open.Activate();
                return open;
            }

            if (!File.Exists(fullName))
            {
                throw new COMException("'" + fullName + "' could not be found.");
            }

            var workbook = new Workbook(_application, Path.GetFileName(fullName), fullName);
            workbook.ReadOnly = ReadOnly != null && !(ReadOnly is System.Reflection.Missing) && Convert.ToBoolean(ReadOnly);
            WorkbookFile.Load(workbook);
            _items.Add(workbook);
            Console.WriteLine("[Excel] opened " + fullName);

            _application.OnWorkbookOpen(workbook);
            if (_items.Contains(workbook))
            {
                workbook.Activate();
            }

            return workbook;
        }

        internal bool Contains(Workbook workbook)
        {
            return _items.Contains(workbook);
        }

        internal void Remove(Workbook workbook)
        {
            _items.Remove(workbook);
        }
    }

    /// <summary>
    /// Excel's worksheet functions that the add-ins call.
    /// </summary>
    public class WorksheetFunction
    {
        public double CountBlank(Range Arg1)
        {
            return Arg1.CountBlankCells();
        }
    }

    public class ProtectedViewWindows
    {
        public int Count
        {
            get { return 0; }
        }
    }
}
