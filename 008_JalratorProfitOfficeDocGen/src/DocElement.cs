using Jalrator.Profit.Office.Client;
using Word = Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen {
    /// <summary>
    /// Template document element
    /// </summary>
    internal class DocElement : DisposableTracker {
        /// <summary>
        /// The parsed field
        /// </summary>
        readonly ParsedField _parsedField;

        /// <summary>
        /// The Word field
        /// </summary>
        C<Word.Field> _wordField;

        /// <summary>
        /// Document start index of this element
        /// </summary>
        int _startIndex;

        /// <summary>
        /// Field element
        /// </summary>
        DocModelField _fieldElement;

        /// <summary>
        /// Range  element
        /// </summary>
        DocModelRange _rangeElement;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wordField">The Word field</param>
        /// <param name="parsedField">The parsed field instance</param>
        DocElement(C<Word.Field> wordField, ParsedField parsedField, DocModelField fieldElement, DocModelRange rangeElement) {
            // The start position is read once here from the field code range and never refreshed,
            // so later document edits do not move it.
            _wordField = wordField.WrapAsOwner();
            using (var range = _wordField.Com.Code.Wrap()) {
                _startIndex = range.Com.Start;
            }
            _parsedField = parsedField;
            _fieldElement = fieldElement;
            _rangeElement = rangeElement;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">True if this object is managed</param>
        protected override void Dispose(bool disposing) {
            // Free resources
            if (disposing && _wordField != null) {
                // Released only on explicit Dispose, never from the finalizer path.
                Disposer.Dispose(ref _wordField);
            }

            // Invoke base
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create an JALRATOR Docgen field
        /// </summary>
        /// <param name="wordField">The Word field</param>
        /// <param name="parsedField">The parsed field instance</param>
        public static DocElement Create(C<Word.Field> wordField, ParsedField parsedField) {
            // Empty data, an unhandled element type or a failed parse all fall through to an
            // element with neither model, which IsValid reports as false.
            if (!string.IsNullOrEmpty(parsedField.Data)) {
                switch (parsedField.ElementType) {
                case DocElementType.Field:
                    if (DocModelField.TryParse(parsedField, out var fieldElement)) {
                        return new DocElement(wordField, parsedField, fieldElement, null);
                    }
                    break;

                case DocElementType.Range:
                    if (DocModelRange.TryParse(parsedField, out var rangeElement)) {
                        return new DocElement(wordField, parsedField, null, rangeElement);
                    }
                    break;
                }
            }

            return new DocElement(wordField, parsedField, null, null);
        }

        /// <summary>
        /// Try to create an JALRATOR Docgen field
        /// </summary>
        /// <param name="field">The Word field</param>
        /// <param name="element">On success: the JALRATOR Docgen field instance; otherwise null</param>
        /// <returns>True on success; false on failure</returns>
        public static bool TryCreate(C<Word.Field> field, out DocElement element) {
            // Invalid fields still get an element so they can be reported as corrupt. Paragraph
            // symbols get none, and any new parsing result must be handled here or it throws.
            var result = ParsedField.TryParse(field, out var parsedField);
            switch (result) {
            case FieldParsingResult.Success:
            case FieldParsingResult.Invalid:
                element = Create(field, parsedField);
                return true;

            case FieldParsingResult.NoMatch:
                element = null;
                return false;

            default:
                throw new System.Exception("Unknown result: " + result);
            }
        }

        /// <summary>
        /// Update the field 
        /// </summary>
        public bool UpdateWordField() {
            // Writes the current parsed data into the Word field, so set DataSourceId first.
            // Returns the result of TryUpdateFieldData.
            return _parsedField.TryUpdateFieldData(_wordField);
        }

        /// <summary>
        /// Get the datasource ID
        /// </summary>
        public string DataSourceId {
            // For a range element, the range ID serves as the data source ID. This throws on
            // invalid elements, so check IsValid first.
            get {
                if (_fieldElement != null) {
                    return _fieldElement.DataSourceId;
                }
                else if (_rangeElement != null) {
                    return _rangeElement.RangeId;
                }
                else {
                    throw new System.Exception("Trying to get datasource id from invalid entry.");
                }
            }
            set {
                if (_fieldElement != null) {
                    _fieldElement.DataSourceId = value;
                    // Regenerates the parsed data from the model. The Word field itself changes
                    // only when UpdateWordField is called.
                    _parsedField.Data = _fieldElement.GetData();
                }
                else if (_rangeElement != null) {
                    _rangeElement.RangeId = value;
                    _parsedField.Data = _rangeElement.GetData();
                }
                else {
                    throw new System.Exception("Trying to set datasource id on invalid entry.");
                }
            }
        }

        /// <summary>
        /// Get the field element
        /// </summary>
        public DocModelField FieldElement {
            get { return _fieldElement; }
        }

        /// <summary>
        /// Check if the field is valid
        /// </summary>
        public bool IsValid {
            // Create sets at most one of the two models.
            get { return _fieldElement != null || _rangeElement != null; }
        }

        /// <summary>
        /// Get the parsed field
        /// </summary>
        public ParsedField ParsedField {
            get { return _parsedField; }
        }

        /// <summary>
        /// Get the range element
        /// </summary>
        public DocModelRange RangeElement {
            get { return _rangeElement; }
        }

        /// <summary>
        /// Get the starting position of this element in the document
        /// </summary>
        public int StartIndex {
            get { return _startIndex; }
        }

        /// <summary>
        /// Get the field code text
        /// </summary>
        public string Text {
            get {
                // Throws on invalid elements. ParsedField.Text is available for those.
                if (_fieldElement != null) {
                    return _fieldElement.Text;
                }
                else if (_rangeElement != null) {
                    return _rangeElement.Text;
                }
                else {
                    throw new System.Exception("Trying to get text from invalid entry.");
                }
            }
        }

        /// <summary>
        /// Get the Word field
        /// </summary>
        public C<Word.Field> WordField {
            // The wrapper is owned by this element and released by its Dispose.
            get { return _wordField; }
        }
    }
}
