// Stand-in for the Office host API: Excel's windows and the application events around them
// (Microsoft.Office.Interop.Excel NewWorkbook, WindowActivate, WindowDeactivate,
// WorkbookBeforeSave), a workbook copy (SaveCopyAs), and what the user does in Excel's UI that the
// object model has no call for: saving from the UI and editing a workbook embedded in another
// document.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);

    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);

    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);

    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);

    public partial class Application
    {
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;

        public event AppEvents_WindowActivateEventHandler WindowActivate;

        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;

        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;

        internal void OnNewWorkbook(Workbook workbook)
        {
            if (EnableEvents)
            {
                NewWorkbook?.Invoke(workbook);
            }
        }

        internal void OnWindowActivate(Workbook workbook)
        {
            WindowActivate?.Invoke(workbook, workbook.Window);
        }

        internal void OnWindowDeactivate(Workbook workbook)
        {
            WindowDeactivate?.Invoke(workbook, workbook.Window);
        }

        internal void OnWorkbookBeforeSave(Workbook workbook, bool saveAsUI, ref bool cancel)
        {
            WorkbookBeforeSave?.Invoke(workbook, saveAsUI, ref cancel);
        }
    }

    public partial class Workbooks
    {
        /// <summary>
        /// Not in Excel's object model: what happens when the user edits a workbook object that is
        /// embedded in another document. Excel opens it in place, inside that document's window.
        /// </summary>
        public Workbook AddInplace(string containerName)
        {
            var workbook = new Workbook(_application, "Worksheet in " + containerName, null) { IsInplace = true };
            _items.Add(workbook);
            Console.WriteLine("[Excel] in-place workbook " + workbook.Name);
            workbook.Activate();
            return workbook;
        }
    }

    public partial class Workbook
    {
        private Window _window;

        /// <summary>
        /// The window the workbook is shown in.
        /// </summary>
        internal Window Window
        {
            get { return _window ?? (_window = new Window(this)); }
        }

        /// <summary>
        /// Writes a copy; the workbook keeps its own path and Saved state, and no event is raised.
        /// </summary>
        public void SaveCopyAs(object Filename)
        {
            string fullName = Path.GetFullPath((string)Filename);
            WorkbookFile.Save(this, fullName);
            Console.WriteLine("[Excel] saved a copy of " + Name + " as " + fullName);
        }

        /// <summary>
        /// Not in Excel's object model: what Excel does when the user saves the workbook from its
        /// UI. The Save As dialog is shown (SaveAsUI) for a workbook without a file of its own, a
        /// read-only one, or when the user gives a new path; the save then goes to that path (for a
        /// new workbook its name in the current folder).
        /// </summary>
        public void UserSave(string fileName = null)
        {
            bool saveAsUI = fileName != null || !File.Exists(FullName) || ReadOnly;
            string fullName = Path.GetFullPath(fileName ?? (saveAsUI ? Path.ChangeExtension(Name, ".xlsx") : FullName));
            SaveCore(fullName, saveAsUI);
        }
    }

    /// <summary>
    /// The window a workbook is shown in.
    /// </summary>
    public class Window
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
