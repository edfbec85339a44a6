// Stand-in for the Office host API: Word's version, selection, undo records and mouse pointer
// (Microsoft.Office.Interop.Word Application.Version, .Selection, .UndoRecord, .System.Cursor).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        private UndoRecord _undoRecord;
        private System _system;

        /// <summary>
        /// The Word version the stand-in plays.
        /// </summary>
        public string Version
        {
            get { return "16.0"; }
        }

        /// <summary>
        /// The insertion point or selected text of the active document.
        /// </summary>
        public Selection Selection
        {
            get
            {
                if (ActiveDocument == null)
                {
                    throw new COMException("This command is not available because no document is open.");
                }

                return ActiveDocument.Selection;
            }
        }

        public UndoRecord UndoRecord
        {
            get { return _undoRecord ?? (_undoRecord = new UndoRecord()); }
        }

        public System System
        {
            get { return _system ?? (_system = new System()); }
        }
    }

    /// <summary>
    /// Groups the changes made between StartCustomRecord and EndCustomRecord into one undo step
    /// under a name; a start inside an open record adds to that record.
    /// </summary>
    public class UndoRecord
    {
        private int _depth;

        internal UndoRecord()
        {
            Records = new List<string>();
        }

        public string CustomRecordName { get; private set; }

        public bool IsRecordingCustomRecord
        {
            get { return _depth > 0; }
        }

        /// <summary>
        /// Not in Word's object model: the names of the undo steps recorded, oldest first.
        /// </summary>
        public List<string> Records { get; private set; }

        public void StartCustomRecord(string Name = "")
        {
            if (_depth++ == 0)
            {
                CustomRecordName = Name;
            }
        }

        public void EndCustomRecord()
        {
            if (_depth > 0 && --_depth == 0)
            {
                Records.Add(CustomRecordName);
                Console.WriteLine("[Word] undo step: " + CustomRecordName);
            }
        }
    }

    /// <summary>
    /// The system Word runs on; here only its mouse pointer.
    /// </summary>
    public class System
    {
        internal System()
        {
            Cursor = WdCursorType.wdCursorNormal;
        }

        public WdCursorType Cursor { get; set; }
    }
}
