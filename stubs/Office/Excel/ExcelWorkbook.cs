// Stand-in for the Office host API: Excel's Workbook (Microsoft.Office.Interop.Excel). A workbook is
// its name, path, state and custom document properties; its file is an OPC package
// (System.IO.Packaging) with the custom properties in /docProps/custom.xml, as Office keeps them,
// and the content in a part of the stand-in's own (/standin/workbook.xml).
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public partial class Workbook
    {
        private const string ContentRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";

        private static readonly Uri ContentUri = new Uri("/standin/workbook.xml", UriKind.Relative);

        private readonly Application _application;
        private readonly DocumentPropertyCollection _customDocumentProperties = new DocumentPropertyCollection();

        internal Workbook(Application application, string name, string fullName, bool readOnly, bool isInplace)
        {
            _application = application;
            Name = name;
            FullName = fullName ?? name;
            ReadOnly = readOnly;
            IsInplace = isInplace;
            Saved = true;
            Window = new Window(this);
        }

        public Application Application
        {
            get { return _application; }
        }

        /// <summary>
        /// A DocumentProperties collection, typed as object as in the interop.
        /// </summary>
        public object CustomDocumentProperties
        {
            get { return _customDocumentProperties; }
        }

        /// <summary>
        /// The path of the workbook's file; its name while it has no file.
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// True for a workbook that is open in place inside another document.
        /// </summary>
        public bool IsInplace { get; private set; }

        public string Name { get; private set; }

        public bool ReadOnly { get; private set; }

        public bool Saved { get; set; }

        internal Window Window { get; private set; }

        public void Activate()
        {
            _application.Activate(this);
        }

        /// <summary>
        /// Closes the workbook: WorkbookBeforeClose may cancel it. Unsaved changes are saved only
        /// when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            CloseWorkbook(SaveChanges != null && SaveChanges != Type.Missing && Convert.ToBoolean(SaveChanges));
        }

        /// <summary>
        /// Saves to the workbook's file; a workbook without one is saved under its name in the
        /// current folder, as Excel does.
        /// </summary>
        public void Save()
        {
            if (_application.RaiseWorkbookBeforeSave(this, false))
            {
                Console.WriteLine("[Excel] save of " + Name + " cancelled");
                return;
            }

            string path = File.Exists(FullName) ? FullName : Path.GetFullPath(Path.ChangeExtension(Name, ".xlsx"));
            WriteTo(path);
            SetFile(path);
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            if (_application.RaiseWorkbookBeforeSave(this, false))
            {
                Console.WriteLine("[Excel] save of " + Name + " cancelled");
                return;
            }

            string path = Path.GetFullPath((string)Filename);
            WriteTo(path);
            SetFile(path);
        }

        /// <summary>
        /// Writes a copy; the workbook keeps its own path and Saved state, and no event is raised.
        /// </summary>
        public void SaveCopyAs(object Filename)
        {
            string path = Path.GetFullPath((string)Filename);
            WriteTo(path);
            Console.WriteLine("[Excel] saved a copy of " + Name + " as " + path);
        }

        /// <summary>
        /// Not in Excel's object model: what Excel does when the user saves the workbook from its
        /// UI. WorkbookBeforeSave tells whether the Save As dialog is shown (a workbook without a
        /// file, or a new path given); the save then goes to that path.
        /// </summary>
        public void UserSave(string fileName = null)
        {
            bool saveAsUI = fileName != null || !File.Exists(FullName) || ReadOnly;
            if (_application.RaiseWorkbookBeforeSave(this, saveAsUI))
            {
                Console.WriteLine("[Excel] save of " + Name + " cancelled");
                return;
            }

            string path = Path.GetFullPath(fileName ?? (saveAsUI ? Path.ChangeExtension(Name, ".xlsx") : FullName));
            WriteTo(path);
            SetFile(path);
        }

        /// <summary>
        /// False when a WorkbookBeforeClose handler cancelled the close.
        /// </summary>
        internal bool CloseWorkbook(bool saveChanges)
        {
            if (_application.RaiseWorkbookBeforeClose(this))
            {
                Console.WriteLine("[Excel] close of " + Name + " cancelled");
                return false;
            }

            if (saveChanges && !Saved)
            {
                Save();
            }

            bool wasActive = _application.ActiveWorkbook == this;
            _application.Workbooks.Remove(this);
            Console.WriteLine("[Excel] closed " + Name + (Saved ? string.Empty : " (changes discarded)"));
            if (wasActive)
            {
                _application.Deactivate();
                _application.Activate(_application.Workbooks.ToArray().LastOrDefault());
            }

            return true;
        }

        /// <summary>
        /// Reads the workbook's file.
        /// </summary>
        internal void Load()
        {
            using (Package package = Package.Open(FullName, FileMode.Open, FileAccess.Read))
            {
                CustomPropertiesPart.Read(package, _customDocumentProperties);
                PackageRelationship relationship = package.GetRelationshipsByType(ContentRelationshipType).FirstOrDefault();
                if (relationship != null)
                {
                    using (Stream stream = package.GetPart(ContentUri).GetStream(FileMode.Open, FileAccess.Read))
                    {
                        ReadContent(XElement.Load(stream));
                    }
                }
            }
        }

        private void WriteTo(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            using (Package package = Package.Open(path, FileMode.Create, FileAccess.ReadWrite))
            {
                var content = new XElement("workbook");
                WriteContent(content);
                PackagePart part = package.CreatePart(ContentUri, "application/xml");
                package.CreateRelationship(ContentUri, TargetMode.Internal, ContentRelationshipType);
                using (Stream stream = part.GetStream(FileMode.Create))
                {
                    content.Save(stream);
                }

                CustomPropertiesPart.Write(package, _customDocumentProperties);
            }
        }

        private void SetFile(string path)
        {
            FullName = path;
            Name = Path.GetFileName(path);
            ReadOnly = false;
            Saved = true;
            Console.WriteLine("[Excel] saved " + Name + " as " + path);
        }

        /// <summary>
        /// Reads the workbook's content from its content part.
        /// </summary>
        partial void ReadContent(XElement content);

        /// <summary>
        /// Writes the workbook's content into its content part.
        /// </summary>
        partial void WriteContent(XElement content);
    }
}
