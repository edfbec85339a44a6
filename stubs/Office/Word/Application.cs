// Stand-in for the Office host API: Word's Application object (Microsoft.Office.Interop.Word),
// an in-memory Word that opens, prints, exports and closes documents and writes what it does to
// standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        Documents Documents { get; }

        object WordBasic { get; }

        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>
    /// One Word instance. <c>new Application()</c> starts it, Quit closes its documents.
    /// </summary>
    public partial class Application : _Application
    {
        public Application()
        {
            Documents = new Documents(this);
            AddIns = new AddIns();
            WordBasic = new WordBasic(this);
            ActivePrinter = string.Empty;
        }

        public string ActivePrinter { get; set; }

        public Document ActiveDocument { get; internal set; }

        public AddIns AddIns { get; private set; }

        public Documents Documents { get; private set; }

        public bool Visible { get; set; }

        public WdWindowState WindowState { get; set; }

        /// <summary>
        /// Late-bound WordBasic commands, called through reflection by name.
        /// </summary>
        public object WordBasic { get; private set; }

        public void Activate()
        {
            Console.WriteLine("[Word] activated");
        }

        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            foreach (Document document in Documents.ToArray())
            {
                document.Close(SaveChanges);
            }

            Console.WriteLine("[Word] quit");
        }

        void _Application.Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Quit(SaveChanges, OriginalFormat, RouteDocument);
        }
    }

    /// <summary>
    /// The WordBasic commands that are called by name.
    /// </summary>
    public partial class WordBasic
    {
        private readonly Application _application;

        internal WordBasic(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Chooses the printer for this Word instance; the system default stays as it is.
        /// </summary>
        public void FilePrintSetup(string Printer, int DoNotSetAsSysDefault)
        {
            _application.ActivePrinter = Printer;
        }
    }

    /// <summary>
    /// The global templates (add-ins) loaded in Word.
    /// </summary>
    public class AddIns : IEnumerable
    {
        private readonly List<AddIn> _items = new List<AddIn>();

        public int Count
        {
            get { return _items.Count; }
        }

        public AddIn Add(string FileName, object Install = null)
        {
            var addIn = new AddIn(Path.GetFullPath(FileName), Install == null || Convert.ToBoolean(Install));
            _items.Add(addIn);
            Console.WriteLine("[Word] add-in loaded: " + addIn.Name);
            return addIn;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class AddIn
    {
        internal AddIn(string fullName, bool installed)
        {
            FullName = fullName;
            Installed = installed;
        }

        public string FullName { get; private set; }

        public bool Installed { get; set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }
    }
}
