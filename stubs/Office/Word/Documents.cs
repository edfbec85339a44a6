// Stand-in for the Office host API: Word's Documents, Document and Variables
// (Microsoft.Office.Interop.Word). A document is its text and its document variables; files are
// OPC packages (System.IO.Packaging) with the text and variables in parts of the stand-in's own,
// so other parts such as /docProps/custom.xml survive a save. A file that is no package is read as
// plain text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class Documents : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Document> _items = new List<Document>();

        internal Documents(Application application)
        {
            _application = application;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Only ReadOnly and Visible are used here, while Word honours passwords, format, encoding
        /// and the other arguments. A missing file gives a FileNotFoundException from Load, where
        /// Word raises a COMException.
        /// </summary>
        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null,
            object AddToRecentFiles = null, object PasswordDocument = null, object PasswordTemplate = null,
            object Revert = null, object WritePasswordDocument = null, object WritePasswordTemplate = null,
            object Format = null, object Encoding = null, object Visible = null)
        {
            var document = new Document(_application, Path.GetFullPath((string)FileName), IsSet(ReadOnly) && Convert.ToBoolean(ReadOnly));
            document.Visible = !IsSet(Visible) || Convert.ToBoolean(Visible);
            _items.Add(document);
            Console.WriteLine("[Word] opened " + document.FullName + (document.ReadOnly ? " (read-only)" : string.Empty) + (document.Visible ? string.Empty : " (hidden)"));
            if (document.Visible)
            {
                _application.RaiseDocumentOpen(document);
                _application.Activate(document);
            }

            return document;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
            ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Visible and the later arguments are not passed on, so a document opened through this
            // overload is always visible, unlike Word.
            return Open(FileName, ConfirmConversions, ReadOnly);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }

        internal Document[] ToArray()
        {
            return _items.ToArray();
        }

        internal void Remove(Document document)
        {
            _items.Remove(document);
        }

        internal static bool IsSet(object value)
        {
            return value != null && !(value is Missing);
        }
    }

    public interface _Document
    {
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);

        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages,
            ref object PageType, ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX,
            ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);
    }

    /// <summary>
    /// One open document.
    /// </summary>
    public partial class Document : _Document
    {
        private static readonly Uri _textPartUri = new Uri("/standin/document.txt", UriKind.Relative);
        private static readonly Uri _variablesPartUri = new Uri("/standin/variables.xml", UriKind.Relative);

        private readonly Application _application;
        private bool _readOnly;

        internal Document(Application application, string fullName, bool readOnly)
        {
            _application = application;
            _readOnly = readOnly;
            FullName = fullName;
            Variables = new Variables(this);
            ActiveWindow = new Window(this);
            Load();
            Saved = true;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public bool Saved { get; set; }

        public Variables Variables { get; private set; }

        public void Activate()
        {
            _application.Activate(this);
        }

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            if (_application.RaiseDocumentBeforeClose(this))
            {
                Console.WriteLine("[Word] close of " + Name + " cancelled");
                return;
            }

            // With SaveChanges omitted or set to wdPromptToSaveChanges, unsaved changes are
            // dropped without asking, whereas Word prompts the user.
            if (Documents.IsSet(SaveChanges) && (WdSaveOptions)Convert.ToInt32(SaveChanges) == WdSaveOptions.wdSaveChanges && !Saved)
            {
                Save();
            }

            _application.Documents.Remove(this);
            Console.WriteLine("[Word] closed " + FullName + (Saved ? string.Empty : " (changes discarded)"));
            _application.Closed(this);
        }

        void _Document.Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Close(SaveChanges, OriginalFormat, RouteDocument);
        }

        /// <summary>
        /// Writes the document's text to a one-page PDF file.
        /// </summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport = false,
            WdExportOptimizeFor OptimizeFor = WdExportOptimizeFor.wdExportOptimizeForPrint,
            WdExportRange Range = WdExportRange.wdExportAllDocument, int From = 1, int To = 1,
            WdExportItem Item = WdExportItem.wdExportDocumentContent, bool IncludeDocProps = false,
            bool KeepIRM = true, WdExportCreateBookmarks CreateBookmarks = WdExportCreateBookmarks.wdExportCreateNoBookmarks,
            bool DocStructureTags = true, bool BitmapMissingFonts = true, bool UseISO19005_1 = false,
            object FixedFormatExtClassPtr = null)
        {
            // ExportFormat and every option, including OpenAfterExport, Range and IncludeDocProps,
            // are ignored here, while Word honours them and writes XPS when asked.
            File.WriteAllBytes(OutputFileName, SimplePdf.Write(Text ?? string.Empty));
            Console.WriteLine("[Word] exported " + FullName + " to " + OutputFileName);
        }

        /// <summary>
        /// Prints on the printer chosen for this Word instance; the job is written to standard output.
        /// </summary>
        public void PrintOut(object Copies = null)
        {
            int copies = Documents.IsSet(Copies) ? Convert.ToInt32(Copies) : 1;
            // Nothing reaches a printer, unlike Word. The explicit interface overload passes on
            // only Copies and ignores range, pages, collation and print-to-file.
            Console.WriteLine("[Word] printed " + FullName + " on \"" + _application.ActivePrinter + "\", " + copies + " copies");
        }

        void _Document.PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages,
            ref object PageType, ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX,
            ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            PrintOut(Copies);
        }

        /// <summary>
        /// Writes the text and variables into the document's package, keeping its other parts.
        /// </summary>
        public void Save()
        {
            // SaveAsUI is always false here, even for a document without a file, whereas Word
            // passes true for such a document and shows Save As.
            if (_application.RaiseDocumentBeforeSave(this, false))
            {
                Console.WriteLine("[Word] save of " + Name + " cancelled");
                return;
            }

            if (!File.Exists(FullName) && !Path.IsPathRooted(FullName))
            {
                // A document that has no file yet is saved under its name in the current folder.
                FullName = Path.GetFullPath(FullName + ".docx");
            }

            if (_readOnly)
            {
                throw new IOException("The document is read-only: " + FullName);
            }

            WritePackage();
            Saved = true;
            Console.WriteLine("[Word] saved " + FullName);
        }

        private void WritePackage()
        {
            if (!PackageFile.IsPackage(FullName) && File.Exists(FullName))
            {
                File.Delete(FullName);
            }

            using (Package package = Package.Open(FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                PackageFile.WritePart(package, _textPartUri, "text/plain", Encoding.UTF8.GetBytes(Text ?? string.Empty));
                var xVariables = new XElement("variables",
                    Variables.Cast<Variable>().Select(v => new XElement("variable", new XAttribute("name", v.Name), v.Value ?? string.Empty)));
                PackageFile.WritePart(package, _variablesPartUri, "application/xml", Encoding.UTF8.GetBytes(xVariables.ToString()));
                WriteCharacters(package);
                CustomPropertiesPart.Write(package, _customDocumentProperties);
            }
        }

        internal void Changed()
        {
            Saved = false;
        }

        private void Load()
        {
            Text = string.Empty;
            if (!File.Exists(FullName))
            {
                throw new FileNotFoundException("This file could not be found.", FullName);
            }

            if (!PackageFile.IsPackage(FullName))
            {
                Text = File.ReadAllText(FullName);
                return;
            }

            using (Package package = Package.Open(FullName, FileMode.Open, FileAccess.Read))
            {
                CustomPropertiesPart.Read(package, _customDocumentProperties);
                if (package.PartExists(_textPartUri))
                {
                    using (var reader = new StreamReader(package.GetPart(_textPartUri).GetStream(), Encoding.UTF8))
                    {
                        Text = reader.ReadToEnd();
                    }

                    ReadCharacters(package);
                }

                if (package.PartExists(_variablesPartUri))
                {
                    using (Stream stream = package.GetPart(_variablesPartUri).GetStream())
                    {
                        foreach (XElement xVariable in XElement.Load(stream).Elements("variable"))
                        {
                            Variables.Add((string)xVariable.Attribute("name"), xVariable.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A document's variables: named strings saved with the document.
    /// </summary>
    public class Variables : IEnumerable
    {
        private readonly Document _document;
        private readonly List<Variable> _items = new List<Variable>();

        internal Variables(Document document)
        {
            _document = document;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Variable this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return _items.First(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
                }

                return _items[Convert.ToInt32(Index) - 1];
            }
        }

        public Variable Add(string Name, object Value = null)
        {
            if (_items.Any(v => string.Equals(v.Name, Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("This variable already exists: " + Name);
            }

            var variable = new Variable(this, Name, Documents.IsSet(Value) ? Convert.ToString(Value) : string.Empty);
            _items.Add(variable);
            _document.Changed();
            return variable;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }

        internal void Remove(Variable variable)
        {
            _items.Remove(variable);
            _document.Changed();
        }

        internal void Changed()
        {
            _document.Changed();
        }
    }

    public class Variable
    {
        private readonly Variables _owner;
        private string _value;

        internal Variable(Variables owner, string name, string value)
        {
            _owner = owner;
            Name = name;
            _value = value;
        }

        public string Name { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                _owner.Changed();
            }
        }

        public void Delete()
        {
            _owner.Remove(this);
        }
    }
}
