// Stand-in for the Office host API: the content of a Word document (Microsoft.Office.Interop.Word).
// A document is a row of characters, each with its font colour and highlight. A field is its begin
// mark (character 19), its code and its end mark (character 21), as Word keeps a field that has no
// result (MACROBUTTON, ADDIN); fields nest, and a field's data belongs to its begin mark. Ranges are
// live: they move when text before them is inserted or removed. Paragraphs end at a paragraph mark
// (\r, with a \n after it) or at a line feed. The formats and the field data are saved in a part of
// the stand-in's own beside the text, and taken only while that text is unchanged. IPersistFile.Save
// writes a copy without renaming the document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Office.Core;
using IPersistFile = System.Runtime.InteropServices.ComTypes.IPersistFile;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document : IPersistFile
    {
        internal const char FieldBegin = (char)19;
        internal const char FieldEnd = (char)21;

        private static readonly Uri _charactersPartUri = new Uri("/standin/characters.xml", UriKind.Relative);

        private readonly List<Character> _characters = new List<Character>();
        private readonly List<WeakReference<Range>> _ranges = new List<WeakReference<Range>>();
        private Selection _selection;

        /// <summary>
        /// The document's characters. Setting it changes only the characters that differ, so text
        /// added at the end leaves the fields and formats before it as they are.
        /// </summary>
        public string Text
        {
            get { return new string(_characters.Select(c => c.Value).ToArray()); }
            set
            {
                string text = value ?? string.Empty;
                int prefix = 0;
                while (prefix < text.Length && prefix < _characters.Count && text[prefix] == _characters[prefix].Value)
                {
                    prefix++;
                }

                int suffix = 0;
                while (suffix < text.Length - prefix && suffix < _characters.Count - prefix
                    && text[text.Length - 1 - suffix] == _characters[_characters.Count - 1 - suffix].Value)
                {
                    suffix++;
                }

                Replace(prefix, _characters.Count - suffix, text.Substring(prefix, text.Length - prefix - suffix), null);
            }
        }

        public Fields Fields
        {
            get { return new Fields(Range()); }
        }

        public Paragraphs Paragraphs
        {
            get { return new Paragraphs(this); }
        }

        internal Selection Selection
        {
            get { return _selection ?? (_selection = new Selection(this)); }
        }

        /// <summary>
        /// The characters from Start to End; without End to the end of the document.
        /// </summary>
        public Range Range(object Start = null, object End = null)
        {
            int start = Documents.IsSet(Start) ? Convert.ToInt32(Start) : 0;
            int end = Documents.IsSet(End) ? Convert.ToInt32(End) : _characters.Count;
            return new Range(this, start, end);
        }

        public void SaveAs2(object FileName, object FileFormat = null)
        {
            SaveAs(FileName, FileFormat);
        }

        void IPersistFile.Save(string pszFileName, bool fRemember)
        {
            string previous = FullName;
            FullName = Path.GetFullPath(pszFileName);
            try
            {
                if (File.Exists(FullName))
                {
                    File.Delete(FullName);
                }

                WritePackage();
                Console.WriteLine("[Word] saved a copy of " + Path.GetFileName(previous) + " as " + FullName);
            }
            finally
            {
                if (!fRemember)
                {
                    FullName = previous;
                }
            }
        }

        void IPersistFile.GetClassID(out Guid pClassID)
        {
            pClassID = Guid.Empty;
        }

        int IPersistFile.IsDirty()
        {
            return Saved ? 1 : 0;
        }

        void IPersistFile.Load(string pszFileName, int dwMode)
        {
            throw new NotSupportedException();
        }

        void IPersistFile.SaveCompleted(string pszFileName)
        {
        }

        void IPersistFile.GetCurFile(out string ppszFileName)
        {
            ppszFileName = FullName;
        }

        internal int Length
        {
            get { return _characters.Count; }
        }

        internal void Track(Range range)
        {
            _ranges.Add(new WeakReference<Range>(range));
        }

        internal Character CharacterAt(int index)
        {
            return _characters[index];
        }

        internal int IndexOf(Character character)
        {
            int index = _characters.IndexOf(character);
            if (index < 0)
            {
                throw new InvalidOperationException("The object has been deleted.");
            }

            return index;
        }

        internal string GetText(int start, int end)
        {
            return new string(_characters.Skip(start).Take(end - start).Select(c => c.Value).ToArray());
        }

        /// <summary>
        /// The index of the end mark that closes the field beginning at index.
        /// </summary>
        internal int FieldEndOf(int index)
        {
            int depth = 0;
            for (int i = index; i < _characters.Count; i++)
            {
                if (_characters[i].Value == FieldBegin)
                {
                    depth++;
                }
                else if (_characters[i].Value == FieldEnd && --depth == 0)
                {
                    return i;
                }
            }

            throw new InvalidOperationException("The field has no end mark.");
        }

        /// <summary>
        /// Puts text in place of the characters from start to end. Live ranges after the change
        /// move with it; a collapsed selection where text is inserted moves behind it, as the
        /// insertion point does when the user types. The range skip is left to its caller.
        /// </summary>
        internal void Replace(int start, int end, string text, Range skip)
        {
            if (start < 0 || end > _characters.Count || start > end)
            {
                throw new ArgumentOutOfRangeException(nameof(start), "The range is outside the document.");
            }

            _characters.RemoveRange(start, end - start);
            _characters.InsertRange(start, text.Select(c => new Character(c)));
            int delta = text.Length - (end - start);

            _ranges.RemoveAll(r => !r.TryGetTarget(out _));
            foreach (WeakReference<Range> reference in _ranges)
            {
                if (reference.TryGetTarget(out Range range) && range != skip)
                {
                    bool advance = start == end && range is Selection && range.StartPosition == start && range.EndPosition == start;
                    range.StartPosition = Shift(range.StartPosition, start, end, delta, advance);
                    range.EndPosition = Shift(range.EndPosition, start, end, delta, advance);
                }
            }
        }

        private static int Shift(int position, int start, int end, int delta, bool advance)
        {
            if (position < start || (position == start && !advance))
            {
                return position;
            }

            return position >= end ? position + delta : start;
        }

        private void WriteCharacters(Package package)
        {
            var xCharacters = new XElement("characters", new XAttribute("length", _characters.Count));
            for (int i = 0; i < _characters.Count; i++)
            {
                Character character = _characters[i];
                if (!character.IsPlain)
                {
                    xCharacters.Add(new XElement("c", new XAttribute("at", i),
                        new XAttribute("color", (int)character.Color),
                        new XAttribute("colorIndex", (int)character.ColorIndex),
                        new XAttribute("highlight", (int)character.Highlight),
                        character.FieldData == null ? null : new XAttribute("data", Convert.ToBase64String(Encoding.Unicode.GetBytes(character.FieldData)))));
                }
            }

            PackageFile.WritePart(package, _charactersPartUri, "application/xml", Encoding.UTF8.GetBytes(xCharacters.ToString()));
        }

        private void ReadCharacters(Package package)
        {
            if (!package.PartExists(_charactersPartUri))
            {
                return;
            }

            using (Stream stream = package.GetPart(_charactersPartUri).GetStream())
            {
                // Formats written for another text (the text part was changed without Word) are
                // not taken.
                XElement xCharacters = XElement.Load(stream);
                if ((int)xCharacters.Attribute("length") != _characters.Count)
                {
                    return;
                }

                foreach (XElement xCharacter in xCharacters.Elements("c"))
                {
                    Character character = _characters[(int)xCharacter.Attribute("at")];
                    character.Color = (WdColor)(int)xCharacter.Attribute("color");
                    character.ColorIndex = (WdColorIndex)(int)xCharacter.Attribute("colorIndex");
                    character.Highlight = (WdColorIndex)(int)xCharacter.Attribute("highlight");
                    string data = (string)xCharacter.Attribute("data");
                    character.FieldData = data == null ? null : Encoding.Unicode.GetString(Convert.FromBase64String(data));
                }
            }
        }
    }

    /// <summary>
    /// One character of a document with its format; a field's data sits on its begin mark.
    /// </summary>
    internal class Character
    {
        public Character(char value)
        {
            Value = value;
            Color = WdColor.wdColorAutomatic;
        }

        public char Value { get; private set; }

        public WdColor Color { get; set; }

        public WdColorIndex ColorIndex { get; set; }

        public WdColorIndex Highlight { get; set; }

        public string FieldData { get; set; }

        public bool IsPlain
        {
            get { return Color == WdColor.wdColorAutomatic && ColorIndex == WdColorIndex.wdAuto && Highlight == WdColorIndex.wdNoHighlight && FieldData == null; }
        }
    }

    /// <summary>
    /// A live range of a document's characters, from Start up to End.
    /// </summary>
    public class Range
    {
        internal Range(Document document, int start, int end)
        {
            Document = document;
            StartPosition = start;
            EndPosition = end;
            document.Track(this);
        }

        public Document Document { get; private set; }

        public int Start
        {
            get { return StartPosition; }
            set
            {
                StartPosition = value;
                EndPosition = Math.Max(EndPosition, value);
            }
        }

        public int End
        {
            get { return EndPosition; }
            set
            {
                EndPosition = value;
                StartPosition = Math.Min(StartPosition, value);
            }
        }

        /// <summary>
        /// Only the main text story is kept.
        /// </summary>
        public WdStoryType StoryType
        {
            get { return WdStoryType.wdMainTextStory; }
        }

        /// <summary>
        /// The characters of the range, field marks and codes included. Setting it replaces them
        /// and the range then holds the new text.
        /// </summary>
        public string Text
        {
            get { return Document.GetText(StartPosition, EndPosition); }
            set
            {
                int start = StartPosition;
                Document.Replace(start, EndPosition, value ?? string.Empty, this);
                EndPosition = start + (value ?? string.Empty).Length;
                Document.Changed();
            }
        }

        public Fields Fields
        {
            get { return new Fields(this); }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        /// <summary>
        /// The highlight of the first character; setting it highlights every character.
        /// </summary>
        public WdColorIndex HighlightColorIndex
        {
            get { return First(c => c.Highlight, WdColorIndex.wdNoHighlight); }
            set { Apply(c => c.Highlight = value); }
        }

        /// <summary>
        /// Adds text at the end; the range then takes it in.
        /// </summary>
        public void InsertAfter(string Text)
        {
            int end = EndPosition;
            Document.Replace(end, end, Text, this);
            EndPosition = end + Text.Length;
            Document.Changed();
        }

        internal int StartPosition { get; set; }

        internal int EndPosition { get; set; }

        internal T First<T>(Func<Character, T> get, T empty)
        {
            return EndPosition > StartPosition ? get(Document.CharacterAt(StartPosition)) : empty;
        }

        internal void Apply(Action<Character> set)
        {
            for (int i = StartPosition; i < EndPosition; i++)
            {
                set(Document.CharacterAt(i));
            }

            Document.Changed();
        }
    }

    /// <summary>
    /// The insertion point or the selected text of the active document.
    /// </summary>
    public class Selection : Range
    {
        internal Selection(Document document)
            : base(document, 0, 0)
        {
        }

        public Range Range
        {
            get { return new Range(Document, StartPosition, EndPosition); }
        }
    }

    public class Font
    {
        private readonly Range _range;

        internal Font(Range range)
        {
            _range = range;
        }

        public WdColor Color
        {
            get { return _range.First(c => c.Color, WdColor.wdColorAutomatic); }
            set { _range.Apply(c => c.Color = value); }
        }

        public WdColorIndex ColorIndex
        {
            get { return _range.First(c => c.ColorIndex, WdColorIndex.wdAuto); }
            set { _range.Apply(c => c.ColorIndex = value); }
        }
    }

    /// <summary>
    /// The fields that begin in a range, nested fields included, in document order.
    /// </summary>
    public class Fields : IEnumerable
    {
        private readonly Range _range;

        internal Fields(Range range)
        {
            _range = range;
        }

        public int Count
        {
            get { return Items().Count; }
        }

        public Field this[int Index]
        {
            get
            {
                List<Field> items = Items();
                if (Index < 1 || Index > items.Count)
                {
                    throw new ArgumentException("The requested member of the collection does not exist.");
                }

                return items[Index - 1];
            }
        }

        /// <summary>
        /// Puts a field with the code Text in place of the range; Word writes the code between
        /// two spaces.
        /// </summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            Document document = Range.Document;
            int start = Range.Start;
            string code = " " + (Documents.IsSet(Text) ? Convert.ToString(Text) : string.Empty) + " ";
            document.Replace(start, Range.End, Document.FieldBegin + code + Document.FieldEnd, null);
            document.Changed();
            return new Field(document, document.CharacterAt(start));
        }

        public IEnumerator GetEnumerator()
        {
            return Items().GetEnumerator();
        }

        private List<Field> Items()
        {
            var items = new List<Field>();
            for (int i = _range.StartPosition; i < _range.EndPosition; i++)
            {
                Character character = _range.Document.CharacterAt(i);
                if (character.Value == Document.FieldBegin)
                {
                    items.Add(new Field(_range.Document, character));
                }
            }

            return items;
        }
    }

    public class Field
    {
        private readonly Document _document;
        private readonly Character _begin;

        internal Field(Document document, Character begin)
        {
            _document = document;
            _begin = begin;
        }

        /// <summary>
        /// The code between the field's marks, nested fields included.
        /// </summary>
        public Range Code
        {
            get
            {
                int begin = _document.IndexOf(_begin);
                return new Range(_document, begin + 1, _document.FieldEndOf(begin));
            }
        }

        /// <summary>
        /// Data an add-in keeps with the field; it is not shown.
        /// </summary>
        public string Data
        {
            get { return _begin.FieldData ?? string.Empty; }
            set
            {
                _begin.FieldData = value;
                _document.Changed();
            }
        }
    }

    public class Paragraphs : IEnumerable
    {
        private readonly List<Paragraph> _items = new List<Paragraph>();

        internal Paragraphs(Document document)
        {
            string text = document.Text;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                bool mark = text[i] == '\r' || (text[i] == '\n' && (i == 0 || text[i - 1] != '\r'));
                if (mark)
                {
                    int end = text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? i + 2 : i + 1;
                    _items.Add(new Paragraph(document.Range(start, end)));
                    start = end;
                }
            }

            if (start < text.Length || _items.Count == 0)
            {
                _items.Add(new Paragraph(document.Range(start, text.Length)));
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Paragraph this[int Index]
        {
            get { return _items[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range range)
        {
            Range = range;
        }

        public Range Range { get; private set; }
    }
}
