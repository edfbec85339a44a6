// Stand-in for the Office host API: Excel's Workbook, Sheets, Names and Name
// (Microsoft.Office.Interop.Excel). A workbook is its sheets, names and custom document
// properties, kept in memory; WorkbookFile writes and reads them. Deleting a sheet turns the
// references to it in formulas and names into #REF!.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void WorkbookEvents_AfterSaveEventHandler(bool Success);

    public delegate void WorkbookEvents_BeforeSaveEventHandler(bool SaveAsUI, ref bool Cancel);

    public delegate void WorkbookEvents_SheetActivateEventHandler(object Sh);

    public delegate void WorkbookEvents_SheetChangeEventHandler(object Sh, Range Target);

    /// <summary>
    /// One open workbook. Any change to a cell clears Saved.
    /// </summary>
    public partial class Workbook
    {
        private readonly List<object> _sheets = new List<object>();
        private object _activeSheet;
        private bool _saved = true;

        internal Workbook(Application application, string name, string fullName)
        {
            Application = application;
            Name = name;
            FullName = fullName ?? name;
            // Only the extension sets the format here, and only .xlsb gives another value, so a
            // workbook opened from an .xlsm or .xls file still reports xlOpenXMLWorkbook; Excel
            // reports the format of the file it actually read.
            FileFormat = fullName != null && Path.GetExtension(fullName).Equals(".xlsb", StringComparison.OrdinalIgnoreCase)
                ? XlFileFormat.xlExcel12
                : XlFileFormat.xlOpenXMLWorkbook;
            Sheets = new Sheets(this, SheetKind.All);
            Worksheets = new Sheets(this, SheetKind.Worksheet);
            Charts = new Sheets(this, SheetKind.Chart);
            Names = new Names(this);
            var properties = new DocumentPropertyCollection();
            properties.Changed += () => _saved = false;
            CustomDocumentProperties = properties;
            if (fullName == null)
            {
                AddWorksheet(null);
            }
        }

        public event WorkbookEvents_AfterSaveEventHandler AfterSave;

        public event WorkbookEvents_BeforeSaveEventHandler BeforeSave;

        public event WorkbookEvents_SheetActivateEventHandler SheetActivate;

        public event WorkbookEvents_SheetChangeEventHandler SheetChange;

        public object ActiveSheet
        {
            get { return _activeSheet; }
        }

        public Application Application { get; private set; }

        public Sheets Charts { get; private set; }

        public object CustomDocumentProperties { get; private set; }

        public XlFileFormat FileFormat { get; private set; }

        public string FullName { get; private set; }

        /// <summary>
        /// True for a workbook open in place inside another document (Workbooks.AddInplace).
        /// </summary>
        public bool IsInplace { get; internal set; }

        public string Name { get; private set; }

        public Names Names { get; private set; }

        public object Parent
        {
            get { return Application; }
        }

        public bool ReadOnly { get; internal set; }

        public bool Saved
        {
            get { return _saved; }
            set { _saved = value; }
        }

        public Sheets Sheets { get; private set; }

        public Sheets Worksheets { get; private set; }

        internal List<PivotCache> PivotCacheList { get; } = new List<PivotCache>();

        internal List<object> SheetList
        {
            get { return _sheets; }
        }

        public void Activate()
        {
            Application.Activate(this);
        }

        /// <summary>
        /// Raises WorkbookBeforeClose, which may cancel; then saves when SaveChanges is true,
        /// deactivates and removes the workbook.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (!Application.Workbooks.Contains(this))
            {
                return;
            }

            if (Application.OnWorkbookBeforeClose(this))
            {
                return;
            }

            // Filename and RouteWorkbook are ignored, so the workbook is saved under its current
            // name, whereas Excel saves it under Filename when one is given. When SaveChanges is
            // omitted, unsaved changes are dropped with no prompt, where Excel would ask the user.
            if (IsSet(SaveChanges) && Convert.ToBoolean(SaveChanges) && !Saved)
            {
                Save();
            }

            bool active = Application.ActiveWorkbook == this && Application.EnableEvents;
            if (Application.ActiveWorkbook == this && Application.EnableEvents)
            {
                Application.Activate(null);
            }

            Application.Workbooks.Remove(this);
            if (active)
            {
                Application.OnWindowDeactivate(this);
            }

            Application.Removed(this);
            Console.WriteLine("[Excel] closed " + FullName);
        }

        public PivotCaches PivotCaches()
        {
            return new PivotCaches(this);
        }

        public void Save()
        {
            // A workbook that was never saved throws here, unlike Excel, which saves it under its
            // assigned name in the default folder.
            if (FullName == Name && Path.GetDirectoryName(FullName) == string.Empty)
            {
                throw new COMException("The workbook has not been saved yet; use SaveAs.");
            }

            SaveCore(FullName);
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            // Only Filename and FileFormat take effect here, and Password, WriteResPassword,
            // ReadOnlyRecommended, CreateBackup, AccessMode and the other arguments are ignored,
            // where Excel applies them. A missing Filename makes Path.GetFullPath throw, whereas
            // Excel saves under the current name.
            string fullName = Path.GetFullPath((string)Filename);
            if (IsSet(FileFormat))
            {
                this.FileFormat = (XlFileFormat)Convert.ToInt32(FileFormat);
            }

            SaveCore(fullName);
        }

        internal static bool IsSet(object value)
        {
            return value != null && !(value is Missing);
        }

        internal Worksheet AddWorksheet(object before)
        {
            int number = 1;
            while (_sheets.Any(i => string.Equals(SheetName(i), "Sheet" + number, StringComparison.OrdinalIgnoreCase)))
            {
                number++;
            }

            var sheet = new Worksheet(this, "Sheet" + number);
            Insert(sheet, before);
            return sheet;
        }

        internal Chart AddChart(object before)
        {
            int number = 1;
            while (_sheets.Any(i => string.Equals(SheetName(i), "Chart" + number, StringComparison.OrdinalIgnoreCase)))
            {
                number++;
            }

            var chart = new Chart(this, "Chart" + number);
            Insert(chart, before);
            return chart;
        }

        /// <summary>
        /// Raises the sheet activation events, except while the workbook is being made or read.
        /// </summary>
        internal void ActivateSheet(object sheet)
        {
            if (_activeSheet == sheet)
            {
                return;
            }

            _activeSheet = sheet;
            if (!Application.Workbooks.Contains(this))
            {
                return;
            }

            if (Application.EnableEvents)
            {
                SheetActivate?.Invoke(sheet);
            }

            Application.OnSheetActivate(sheet);
        }

        internal void Changed(Worksheet sheet, Range target)
        {
            _saved = false;
            if (Application.EnableEvents)
            {
                SheetChange?.Invoke(sheet, target);
            }
        }

        internal void RemoveSheet(object sheet)
        {
            if (IsVisible(sheet) && _sheets.Count(IsVisible) <= 1)
            {
                throw new COMException("A workbook must contain at least one visible sheet.");
            }

            int index = _sheets.IndexOf(sheet);
            _sheets.Remove(sheet);
            _saved = false;
            if (sheet is Worksheet removed)
            {
                foreach (Cell cell in _sheets.OfType<Worksheet>().SelectMany(i => i.CellMap.Values).Where(i => i.Formula != null))
                {
                    cell.Formula = A1.RemoveSheetReferences(cell.Formula, removed.Name);
                }

                foreach (Name name in Names)
                {
                    name.RefersTo = A1.RemoveSheetReferences((string)name.RefersTo, removed.Name);
                }
            }

            if (_activeSheet == sheet)
            {
                _activeSheet = null;
                ActivateSheet(_sheets[Math.Min(index, _sheets.Count - 1)]);
            }
        }

        internal static bool IsVisible(object sheet)
        {
            return !(sheet is Worksheet worksheet) || worksheet.Visible == XlSheetVisibility.xlSheetVisible;
        }

        internal static string SheetName(object sheet)
        {
            return sheet is Worksheet worksheet ? worksheet.Name : ((Chart)sheet).Name;
        }

        internal Worksheet GetWorksheet(string name)
        {
            return _sheets.OfType<Worksheet>().FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A new sheet goes before the given sheet, or before the active sheet, and becomes active.
        /// </summary>
        private void Insert(object sheet, object before)
        {
            int index = before != null ? _sheets.IndexOf(before) : _activeSheet != null ? _sheets.IndexOf(_activeSheet) : _sheets.Count;
            _sheets.Insert(index < 0 ? _sheets.Count : index, sheet);
            _saved = false;
            ActivateSheet(sheet);
        }

        private void SaveCore(string fullName, bool saveAsUI = false)
        {
            if (ReadOnly && string.Equals(fullName, FullName, StringComparison.OrdinalIgnoreCase))
            {
                throw new COMException("The workbook is read-only: " + FullName);
            }

            bool cancel = false;
            if (Application.EnableEvents)
            {
                BeforeSave?.Invoke(saveAsUI, ref cancel);
                Application.OnWorkbookBeforeSave(this, saveAsUI, ref cancel);
            }

            if (cancel)
            {
                return;
            }

            WorkbookFile.Save(this, fullName);
            FullName = fullName;
            Name = Path.GetFileName(fullName);
            _saved = true;
            Console.WriteLine("[Excel] saved " + fullName);
            if (Application.EnableEvents)
            {
                AfterSave?.Invoke(true);
            }
        }
    }

    internal enum SheetKind
    {
        All,
        Worksheet,
        Chart
    }

    /// <summary>
    /// The sheets of a workbook (all, the worksheets or the chart sheets); items are 1-based, or
    /// looked up by name.
    /// </summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly SheetKind _kind;

        internal Sheets(Workbook workbook, SheetKind kind)
        {
            _workbook = workbook;
            _kind = kind;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public object this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return Items.FirstOrDefault(i => string.Equals(Workbook.SheetName(i), name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new COMException("Subscript out of range");
                }

                int index = Convert.ToInt32(Index);
                if (index < 1 || index > Items.Count)
                {
                    throw new COMException("Subscript out of range");
                }

                return Items[index - 1];
            }
        }

        private List<object> Items
        {
            get
            {
                switch (_kind)
                {
                    case SheetKind.Worksheet:
                        return _workbook.SheetList.Where(i => i is Worksheet).ToList();
                    case SheetKind.Chart:
                        return _workbook.SheetList.Where(i => i is Chart).ToList();
                    default:
                        return _workbook.SheetList.ToList();
                }
            }
        }

        /// <summary>
        /// Adds a worksheet (a chart sheet for the Charts collection) before the active sheet.
        /// </summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Count and Type are ignored, so exactly one sheet is added and the collection decides
            // its kind. Excel instead adds Count sheets and creates the kind of sheet that Type
            // asks for.
            object before = Workbook.IsSet(Before) ? Before : null;
            if (before == null && Workbook.IsSet(After))
            {
                int index = _workbook.SheetList.IndexOf(After) + 1;
                before = index < _workbook.SheetList.Count ? _workbook.SheetList[index] : null;
                if (before == null)
                {
                    before = new object();
                }
            }

            return _kind == SheetKind.Chart ? (object)_workbook.AddChart(before) : _workbook.AddWorksheet(before);
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>
    /// The defined names of a workbook; items are 1-based, or looked up by name.
    /// </summary>
    public class Names : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly List<Name> _items = new List<Name>();

        internal Names(Workbook workbook)
        {
            _workbook = workbook;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Name Add(object Name = null, object RefersTo = null)
        {
            string name = (string)Name;
            Name existing = _items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (existing == null)
            {
                existing = new NameItem(_workbook, name);
                _items.Add(existing);
            }

            existing.RefersTo = RefersTo;
            _workbook.Saved = false;
            return existing;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }

        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            // IndexLocal and RefersTo are ignored, so a name cannot be found by its local name or
            // by its reference as it can in Excel. With no Index, the index converts to 0 and the
            // lookup throws.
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

        internal void Remove(Name name)
        {
            _items.Remove(name);
        }
    }

    /// <summary>
    /// A defined name: a reference formula such as =Sheet1!$A$1:$C$10.
    /// </summary>
    public interface Name
    {
        string Name { get; set; }

        object RefersTo { get; set; }

        Range RefersToRange { get; }

        void Delete();
    }

    internal class NameItem : Name
    {
        private readonly Workbook _workbook;
        private string _refersTo;

        internal NameItem(Workbook workbook, string name)
        {
            _workbook = workbook;
            Name = name;
        }

        public string Name { get; set; }

        public object RefersTo
        {
            get { return _refersTo; }
            set
            {
                string text = Convert.ToString(value);
                _refersTo = text.StartsWith("=") ? text : "=" + text;
            }
        }

        /// <summary>
        /// The range the name refers to; fails, as in Excel, when it refers to no range.
        /// </summary>
        public Range RefersToRange
        {
            get
            {
                string reference = _refersTo.Substring(1);
                int separator = reference.LastIndexOf('!');
                if (separator > 0)
                {
                    string sheetName = reference.Substring(0, separator);
                    if (sheetName.StartsWith("'") && sheetName.EndsWith("'"))
                    {
                        sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");
                    }

                    Worksheet sheet = _workbook.GetWorksheet(sheetName);
                    if (sheet != null)
                    {
                        return sheet.Range[reference.Substring(separator + 1)];
                    }
                }

                throw new COMException("The name '" + Name + "' does not refer to a range.");
            }
        }

        public void Delete()
        {
            _workbook.Names.Remove(this);
        }
    }
}
