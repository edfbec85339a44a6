// Stand-in for the Office host API: Excel's Application, Workbooks and Window
// (Microsoft.Office.Interop.Excel), an in-memory Excel that creates, opens, activates and closes
// workbooks, raises the application events Excel raises for that and writes what it does to
// standard output. The classes are partial so that other parts of the stand-in can add members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);

    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);

    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);

    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3,
    }

    /// <summary>
    /// One Excel instance. <c>new Application()</c> starts it with no workbook open.
    /// </summary>
    public partial class Application
    {
        private int _newWorkbookCount;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public event AppEvents_NewWorkbookEventHandler NewWorkbook;

        public event AppEvents_WindowActivateEventHandler WindowActivate;

        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;

        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;

        /// <summary>
        /// The workbook of the active window; null when no workbook is open.
        /// </summary>
        public Workbook ActiveWorkbook { get; private set; }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// Closes every workbook as a close from the user would; a close that an event handler
        /// cancels stops the quit, and the workbooks left stay open.
        /// </summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.ToArray())
            {
                if (!workbook.CloseWorkbook(false))
                {
                    Console.WriteLine("[Excel] quit cancelled");
                    return;
                }
            }

            Console.WriteLine("[Excel] quit");
        }

        internal string NextWorkbookName()
        {
            return "Book" + (++_newWorkbookCount);
        }

        internal void RaiseNewWorkbook(Workbook workbook)
        {
            NewWorkbook?.Invoke(workbook);
        }

        internal bool RaiseWorkbookBeforeClose(Workbook workbook)
        {
            bool cancel = false;
            WorkbookBeforeClose?.Invoke(workbook, ref cancel);
            return cancel;
        }

        internal bool RaiseWorkbookBeforeSave(Workbook workbook, bool saveAsUI)
        {
            bool cancel = false;
            WorkbookBeforeSave?.Invoke(workbook, saveAsUI, ref cancel);
            return cancel;
        }

        /// <summary>
        /// Moves the focus to the workbook's window: the active window is deactivated first.
        /// </summary>
        internal void Activate(Workbook workbook)
        {
            if (ActiveWorkbook == workbook)
            {
                return;
            }

            Deactivate();
            ActiveWorkbook = workbook;
            if (workbook != null)
            {
                Console.WriteLine("[Excel] activated " + workbook.Name);
                WindowActivate?.Invoke(workbook, workbook.Window);
            }
        }

        internal void Deactivate()
        {
            Workbook previous = ActiveWorkbook;
            ActiveWorkbook = null;
            if (previous != null)
            {
                WindowDeactivate?.Invoke(previous, previous.Window);
            }
        }
    }

    /// <summary>
    /// The open workbooks, 1-based like the Excel collection; an index that is a string looks a
    /// workbook up by name.
    /// </summary>
    public partial class Workbooks : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Workbook> _items = new List<Workbook>();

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
                    Workbook workbook = _items.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (workbook == null)
                    {
                        throw new ArgumentException("Subscript out of range: " + name);
                    }

                    return workbook;
                }

                int index = Convert.ToInt32(Index);
                if (index < 1 || index > _items.Count)
                {
                    throw new ArgumentException("Subscript out of range: " + index);
                }

                return _items[index - 1];
            }
        }

        /// <summary>
        /// A new, empty workbook (Book1, Book2 ...) that becomes the active one.
        /// </summary>
        public Workbook Add(object Template = null)
        {
            var workbook = new Workbook(_application, _application.NextWorkbookName(), null, false, false);
            _items.Add(workbook);
            Console.WriteLine("[Excel] new workbook " + workbook.Name);
            _application.Deactivate();
            _application.RaiseNewWorkbook(workbook);
            _application.Activate(workbook);
            return workbook;
        }

        /// <summary>
        /// Opens a workbook file, or activates it when it is open already. A file marked read-only
        /// on disk opens read-only.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            string fullName = Path.GetFullPath(Filename);
            Workbook workbook = _items.FirstOrDefault(w => string.Equals(w.FullName, fullName, StringComparison.OrdinalIgnoreCase));
            if (workbook == null)
            {
                bool readOnly = (ReadOnly != null && ReadOnly != Type.Missing && Convert.ToBoolean(ReadOnly))
                    || (File.GetAttributes(fullName) & FileAttributes.ReadOnly) != 0;
                workbook = new Workbook(_application, Path.GetFileName(fullName), fullName, readOnly, false);
                workbook.Load();
                _items.Add(workbook);
                Console.WriteLine("[Excel] opened " + fullName + (readOnly ? " (read-only)" : string.Empty));
            }

            _application.Activate(workbook);
            return workbook;
        }

        /// <summary>
        /// Not in Excel's object model: what happens when the user edits a workbook object that is
        /// embedded in another document. Excel opens it in place, inside that document's window.
        /// </summary>
        public Workbook AddInplace(string containerName)
        {
            var workbook = new Workbook(_application, "Worksheet in " + containerName, null, false, true);
            _items.Add(workbook);
            Console.WriteLine("[Excel] in-place workbook " + workbook.Name);
            _application.Activate(workbook);
            return workbook;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }

        internal Workbook[] ToArray()
        {
            return _items.ToArray();
        }

        internal void Remove(Workbook workbook)
        {
            _items.Remove(workbook);
        }
    }

    /// <summary>
    /// The window a workbook is shown in.
    /// </summary>
    public partial class Window
    {
        private readonly Workbook _workbook;

        internal Window(Workbook workbook)
        {
            _workbook = workbook;
        }

        public string Caption
        {
            get { return _workbook.Name; }
        }
    }
}
