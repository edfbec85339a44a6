using System.Collections.Generic;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen {
    /// <summary>
    /// Validates the structure of a document
    /// </summary>
    internal class DocumentValidator : DocElementWalker {
        /// <summary>
        /// Validation error type
        /// </summary>
        enum ValidationErrorType {
            /// <summary>
            /// The element has one or more flaws
            /// </summary>
            CorruptElement,
            /// <summary>
            /// The field is not within the expected scope
            /// </summary>
            FieldOutOfScope,
            /// <summary>
            /// The range is not within the expected scope
            /// </summary>
            RangeOutOfScope,
            /// <summary>
            /// The range element is missing its begin element
            /// </summary>
            RangeMissingBegin,
            /// <summary>
            /// The range element is missing its end element
            /// </summary>
            RangeMissingEnd,
            /// <summary>
            /// The range element has multiple begin element
            /// </summary>
            RangeDuplicateBegin,
            /// <summary>
            /// The ranhe element has multiple end elements
            /// </summary>
            RangeDuplicateEnd,
            /// <summary>
            /// The range element is incorrectly surrounded by other content in the paragraph
            /// </summary>
            RangeParagraphError,
            /// <summary>
            /// The field ID does not exist in the data source
            /// </summary>
            FieldDoesNotExist,
            /// <summary>
            /// The data source ID does not exist in the data definition
            /// </summary>
            DataSourceDoesNotExist
        }

        /// <summary>
        /// Error entry class
        /// </summary>
        class ErrorEntry {
            /// <summary>
            /// The type of error
            /// </summary>
            ValidationErrorType _errorType;

            /// <summary>
            /// The document entry
            /// </summary>
            DocElement _entry;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="errorType">The type of error</param>
            /// <param name="entry">The document entry</param>
            public ErrorEntry(ValidationErrorType errorType, DocElement entry) {
                _errorType = errorType;
                _entry = entry;
            }

            /// <summary>
            /// Get the document entry 
            /// </summary>
            public DocElement Entry {
                get { return _entry; }
            }

            /// <summary>
            /// Get the type of error
            /// </summary>
            public ValidationErrorType ErrorType {
                get { return _errorType; }
            }
        }

        /// <summary>
        /// List of trim characters for whitespace checks
        /// </summary>
        static readonly char[] _trimWhitespaceCharacters = new char[] { ' ', (char)13, (char)10, (char)9, (char)21 }; // whitespace characters, plus field characters that appear between field code and field info sections in Word

        /// <summary>
        /// Data definition instance
        /// </summary>
        DocDefinition _definition;

        /// <summary>
        /// List of errors
        /// </summary>
        List<ErrorEntry> _errorEntries;

        /// <summary>
        /// Definition range stack
        /// </summary>
        RangeStack _rangeStack;

        /// <summary>
        /// Dictionary of range elements by definition range
        /// </summary>
        Dictionary<DocDefRange, DocElement> _rangeElements;

        /// <summary>
        /// Set of unique range elements
        /// </summary>
        HashSet<string> _uniqueRangeElements;

        /// <summary>
        /// Dictionary of (obsolete) data source id's to new data source id's
        /// </summary>
        Dictionary<string, string> _dataSourceConversion;

        /// <summary>
        /// Dictionary of range names for fields that had their range removed
        /// </summary>
        Dictionary<string, string> _missingRangeNames;

        /// <summary>
        /// List of paragraph indexes
        /// </summary>
        List<int> _paragraphIndexes;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceDocument">The source document</param>
        /// <param name="definition">The data definition instance</param>
        DocumentValidator(C<Document> sourceDocument, DocDefinition definition) : base(sourceDocument) {
            // Instances are built only through the static Validate. The working state is set up in
            // Validate and Walk, not here.
            _definition = definition;
        }

        /// <summary>
        /// Reset field to a pristine state, and mark it as invalid
        /// </summary>
        /// <param name="field">What field to reset</param>
        /// <param name="text">The text to show in the field</param>
        public static void MarkInvalidField(C<Field> field, string text) {
            using (Globals.ThisAddIn.ManagedWordApp.CreateUndoContext(null)) {
                // Update code to include text
                using (var range = field.Com.Code.Wrap()) {
                    // Replaces the whole field code, so the original text is gone afterwards.
                    // Callers must read ParsedField.Text before calling.
                    range.Com.Text = "MACROBUTTON OK " + text;

                    // Mark it yellow & red
                    range.Com.HighlightColorIndex = WdColorIndex.wdRed;
                    // Yellow text on the red highlight makes the broken field stand out.
                    using (var font = range.Com.Font.Wrap()) {
                        font.Com.ColorIndex = WdColorIndex.wdYellow;
                    }
                }
            }
        }

        /// <summary>
        /// Validate a document against a definition and display an error message when the validation fails
        /// </summary>
        /// <param name="definition">The data definition instance</param>
        /// <param name="document">The document to validate</param>
        /// <returns>True when validation succeeded or errors were handles; false when no validation was performed or the user canceled due to errors</returns>
        public static bool Validate(DocDefinition definition, C<Document> document) {
            // Every document edit made during validation, including ID conversion and error
            // marking, happens inside this undo context.
            using (Globals.ThisAddIn.ManagedWordApp.CreateUndoContext(SR.UndoDescriptionDocumentValidation)) {
                // Create validator instance
                var validator = new DocumentValidator(document, definition);

                // Run validation
                return validator.Validate();
            }
        }

        /// <summary>
        /// Process a field element
        /// </summary>
        /// <param name="entry">The document element to process</param>
        protected override void ProcessFieldElement(DocElement entry) {
            // Check and convert data source ID
            if (!TryValidateDataSource(entry, out var dataSourceId)) {
                // The failed conversion has already been recorded as an error, so no further
                // checks run for this element.
                return;
            }

            // Data source must be on current range
            if (_rangeStack.TryGetDataSource(dataSourceId, out var dataSource)) {
                // The data source must be found on the range stack, and it must define the field
                // ID.
                if (!dataSource.FieldIndex.ContainsKey(entry.FieldElement.FieldId)) {
                    AddError(ValidationErrorType.FieldDoesNotExist, entry);
                }
            }
            else {
                // A known data source used outside its range is reported differently from one the
                // definition lacks.
                if (_definition.DataSourceIndex.ContainsKey(dataSourceId)) {
                    AddError(ValidationErrorType.FieldOutOfScope, entry);
                }
                else {
                    AddError(ValidationErrorType.DataSourceDoesNotExist, entry);
                }
            }
        }

        /// <summary>
        /// Process an invalid element (field): field that has empty code
        /// </summary>
        /// <param name="entry">The document element to process</param>
        protected override void ProcessInvalidElement(DocElement entry) {
            AddError(ValidationErrorType.CorruptElement, entry);
        }

        /// <summary>
        /// Process a range element
        /// </summary>
        /// <param name="entry">The document element to process</param>
        protected override void ProcessRangeElement(DocElement entry) {
            // Check and convert data source ID
            if (!TryValidateDataSource(entry, out var dataSourceId)) {
                return;
            }

            // Data source must definition
            if (_definition.DataSourceIndex.TryGetValue(dataSourceId, out var dataSource)) {
                // Retrieve parent range
                var parentRange = dataSource.Range.ParentRange;
                // A data source whose range has no parent range cannot be opened or closed by a
                // tag, so the element counts as corrupt.
                if (parentRange == null) {
                    AddError(ValidationErrorType.CorruptElement, entry);
                    return;
                }

                // Check for unique element
                if (!ValidateUniqueRangeElement(entry)) {
                    // Duplicate begin or end tags are reported there and are neither pushed nor
                    // popped, which keeps the stack consistent.
                    return;
                }

                // Check if element is a starting element
                if (entry.RangeElement.IsStartElement) {
                    // Verify that we are within the datasource scope
                    if (!_rangeStack.IsTopDataSource(parentRange.Id)) {
                        AddError(ValidationErrorType.RangeOutOfScope, entry);
                    }

                    // Push range
                    _rangeStack.Push(dataSource.Range);
                    // The range is pushed even when out of scope, so its end tag can still close
                    // it. Dictionary.Add throws on a repeated range, and the duplicate check above
                    // stops a second begin tag with the same ID.
                    _rangeElements.Add(dataSource.Range, entry);
                }
                else {
                    // Check that we have a data source on the stack
                    if (!_rangeStack.ContainsDataSource(dataSourceId)) {
                        // An end tag whose range was never opened has no begin tag to match.
                        AddError(ValidationErrorType.RangeMissingBegin, entry);
                        return;
                    }

                    // Retrieve top range to get start element
                    if (_rangeStack.TryPop(dataSourceId, out var top)) {
                        var rangeStartElement = _rangeElements[top];
                        // Paragraph numbers come from the snapshot taken in Validate before the
                        // walk began. Begin and end tags in the same paragraph are accepted
                        // regardless of the text around them.
                        var startParagraphIndex = GetParagraphIndex(rangeStartElement.StartIndex);
                        var endParagraphIndex = GetParagraphIndex(entry.StartIndex);

                        // Check if paragraph is the same
                        if (startParagraphIndex != endParagraphIndex) {
                            // Each tag must be alone in its paragraph
                            if (!IsSingleLineTag(rangeStartElement, startParagraphIndex) || !IsSingleLineTag(entry, endParagraphIndex)) {
                                AddError(ValidationErrorType.RangeParagraphError, entry);
                            }
                        }
                    }
                    else {
                        // Reached when the range is open but TryPop does not return it. TryRemove
                        // then takes it off the stack by ID.
                        AddError(ValidationErrorType.RangeOutOfScope, entry);
                        _rangeStack.TryRemove(dataSourceId);
                    }
                }
            }
            else {
                AddError(ValidationErrorType.DataSourceDoesNotExist, entry);
            }
        }


        /// <summary>
        /// Validate a document
        /// </summary>
        protected override void Walk() {
            // Conversion runs once per definition. Clearing NeedsConversion means a second
            // validation with the same definition builds no map.
            if (_definition.Data.NeedsConversion) {
                // Iterate data definition
                _dataSourceConversion = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
                // Maps each data source's view ID, or its own ID when no view ID is set, to its
                // current ID, ignoring case. Example: Id "Orders" with view ID "V1" maps "V1" to
                // "Orders"; without a view ID, "Orders" maps to itself. Add throws if two data
                // sources yield the same key.
                foreach (var dataSource in _definition.DataSourceIndex.Values) {
                    // Retrieve data source ID or view ID is specified
                    string dataSourceId = string.IsNullOrEmpty(dataSource.Data.SourceViewId) ? dataSource.Id : dataSource.Data.SourceViewId;

                    // Add mapping to datatabase data source
                    _dataSourceConversion.Add(dataSourceId, dataSource.Id);
                }

                // Clear conversion mode
                _definition.Data.NeedsConversion = false;
            }

            // Initialize 
            _errorEntries = new List<ErrorEntry>();
            _rangeStack = new RangeStack();
            _uniqueRangeElements = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            _missingRangeNames = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            // The root range sits at the bottom of the stack so that top-level fields resolve, and
            // Validate skips it when looking for unclosed ranges.
            _rangeStack.Push(_definition.RootRange);

            // Invoke base
            base.Walk();
        }

        /// <summary>
        /// Add an error to the error list
        /// </summary>
        /// <param name="errorType">The type of validation error</param>
        /// <param name="entry">The document entry on or around which the error has occured</param>
        void AddError(ValidationErrorType errorType, DocElement entry) {
            // Mark invalid
            string text = entry.ParsedField.Text;
            // The code text is read before MarkInvalidField overwrites it. Only these three error
            // types change the document; the others are only reported.
            switch (errorType) {
            case ValidationErrorType.CorruptElement:
                MarkInvalidField(entry.WordField, text + " " + SR.ValidatedElementErrorSuffix);
                break;

            case ValidationErrorType.FieldDoesNotExist:
                MarkInvalidField(entry.WordField, text + " " + SR.ValidatedElementRemovedSuffix);
                break;

            case ValidationErrorType.DataSourceDoesNotExist:
                if (entry.RangeElement != null) {
                    // Keep track of name in case the only remaining occurrence of the field is an end tag
                    string rangeId = entry.RangeElement.RangeId;
                    // The first non-empty name seen for each range ID is kept. GetRangeName falls
                    // back to it when the definition no longer knows the ID.
                    if (entry.RangeElement.Text.Length > 0 && !_missingRangeNames.ContainsKey(rangeId)) {
                        _missingRangeNames[rangeId] = entry.RangeElement.Text;
                    }
                }
                MarkInvalidField(entry.WordField, text + " " + SR.ValidatedElementRemovedSuffix);
                break;
            }

            // Add error entry
            _errorEntries.Add(new ErrorEntry(errorType, entry));
        }

        /// <summary>
        /// Build error report
        /// </summary>
        /// <returns>The error report</returns>
        string BuildErrorReport() {
            // This is a set, so identical messages collapse: one missing field used five times
            // gives one line. Line order is not guaranteed.
            var errors = new HashSet<string>();
            foreach (var error in _errorEntries) {
                switch (error.ErrorType) {
                case ValidationErrorType.CorruptElement:
                    errors.Add(SR.ValidationErrorCorruptElement(error.Entry.ParsedField.Text));
                    break;

                case ValidationErrorType.FieldOutOfScope:
                    errors.Add(SR.ValidationErrorFieldOutOfScope(error.Entry.Text, GetRangeName(error.Entry)));
                    break;

                case ValidationErrorType.RangeOutOfScope:
                    errors.Add(SR.ValidationErrorRangeOutOfScope(error.Entry.Text, GetParentRangeName(error.Entry)));
                    break;

                case ValidationErrorType.RangeMissingBegin:
                    errors.Add(SR.ValidationErrorRangeMissingBegin(GetRangeName(error.Entry)));
                    break;

                case ValidationErrorType.RangeMissingEnd:
                    errors.Add(SR.ValidationErrorRangeMissingEnd(GetRangeName(error.Entry)));
                    break;

                case ValidationErrorType.RangeDuplicateBegin:
                    errors.Add(SR.ValidationErrorRangeDuplicateBegin(GetRangeName(error.Entry)));
                    break;

                case ValidationErrorType.RangeDuplicateEnd:
                    errors.Add(SR.ValidationErrorRangeDuplicateEnd(GetRangeName(error.Entry)));
                    break;

                case ValidationErrorType.FieldDoesNotExist:
                    errors.Add(SR.ValidationErrorFieldDoesNotExist(error.Entry.Text, GetDataSourceName(error.Entry)));
                    break;

                case ValidationErrorType.DataSourceDoesNotExist:
                    errors.Add(SR.ValidationErrorDataSourceDoesNotExist(GetDataSourceName(error.Entry)));
                    break;

                case ValidationErrorType.RangeParagraphError:
                    errors.Add(SR.ValidationErrorRangeParagraph(GetRangeName(error.Entry)));
                    break;

                default:
                    throw new System.Exception("Unknown error type: " + error.ErrorType);
                }
            }

            // Messages are separated by a blank line.
            return string.Join("\n\n", errors);
        }

        /// <summary>
        /// Get the data source name
        /// </summary>
        /// <param name="element">The element to check</param>
        /// <returns>The data source name</returns>
        private string GetDataSourceName(DocElement element) {
            if (element.FieldElement != null) {
                string dataSourceId = element.FieldElement.DataSourceId;
                if (_definition.DataSourceIndex.TryGetValue(dataSourceId, out var dataSource)) {
                    return dataSource.Data.Description;
                }
            }
            else {
                if (element.RangeElement != null && _definition.RangeIndex.TryGetValue(element.RangeElement.RangeId, out var rangeDefinition)) {
                    return rangeDefinition.DataSource.Data.Description;
                }
            }

            // Unknown definition range
            return GetRangeName(element);
        }

        /// <summary>
        /// Retrieve the paragraph index closest to the given range start index
        /// </summary>
        /// <param name="rangeStartIndex">The range to retrieve the index of</param>
        /// <returns>The index of the paragraph</returns>
        private int GetParagraphIndex(int rangeStartIndex) {
            // Returns a 1-based paragraph number, matching Word's Paragraphs collection. Example
            // with starts [0, 40, 95]: position 40 is found at index 1 and gives 2. Position 50
            // misses, its complement is 2, which is also paragraph 2. Position 0 gives 1.
            int index = _paragraphIndexes.BinarySearch(rangeStartIndex);
            if (index < 0) {
                return ~index; // Binary search in C# returns the bitwise complement of the closest value on miss, so get the index by complementing again
            }
            else {
                return index + 1; // Need to add 1 because of how the binary search in C# works - the result is actually one-off
            }

        }

        /// <summary>
        /// Retrieve an ordered list of paragraph start character index in the given document
        /// </summary>
        /// <param name="document">The document to retrieve the paragraphs of</param>
        /// <returns>Ordered list of paragraph start character index in the given document</returns>
        private List<int> GetParagraphIndexes(C<Document> document) {
            // Starts are added in document order, so the list is ascending as BinarySearch
            // requires.
            var paragraphIndexes = new List<int>();
            using (var arena = new DisposableList()) {
                // Iterate paragraphs
                var paragraphs = arena.Set(document.Com.Paragraphs.Wrap());
                // Word collections are 1-based. The arena disposes every wrapper when the block
                // ends.
                for (int i = paragraphs.Com.Count, j = 1; j <= i; j++) {
                    // Retrieve paragraph range
                    var paragraph = arena.Set(paragraphs.Com[j].Wrap());
                    var range = arena.Set(paragraph.Com.Range.Wrap());

                    // Add start character index
                    paragraphIndexes.Add(range.Com.Start);
                }
            }

            // Return list
            return paragraphIndexes;
        }

        /// <summary>
        /// Get parent data source ID or null if failed
        /// </summary>
        /// <param name="error">The error entry to check</param>
        /// <returns>Parent data source ID or null if failed</returns>
        string GetParentDataSourceIdOrNull(ErrorEntry error) {
            if (error.Entry.FieldElement != null) {
                return error.Entry.FieldElement.DataSourceId;
            }
            else if (error.Entry.RangeElement != null) {
                return error.Entry.RangeElement.RangeId;
            }
            return null;
        }

        /// <summary>
        /// Get the parent range name
        /// </summary>
        /// <param name="entry">The document entry to retrieve the parent range name for</param>
        /// <returns>The parent range name</returns>
        private string GetParentRangeName(DocElement entry) {
            var rangeElement = entry.RangeElement;
            if (rangeElement == null) {
                throw new System.Exception("Can not determine parent range of an element that is not a range itself.");
            }
            if (rangeElement.RangeId == null) {
                throw new System.Exception("Range has no parent range");
            }

            // An unknown range ID, or a range with no parent, gives the generic unknown name.
            if (_definition.RangeIndex.TryGetValue(rangeElement.RangeId, out var rangeDefinition)) {
                if (rangeDefinition.ParentRange != null) {
                    return rangeDefinition.ParentRange.Data.Description;
                }
            }
            return SR.UnknownElementName;
        }

        /// <summary>
        /// Get the range name
        /// </summary>
        /// <param name="element">The element to check</param>
        /// <returns>The range name</returns>
        private string GetRangeName(DocElement element) {
            string id;

            // Check element
            if (element.FieldElement != null) {
                string dataSourceId = element.FieldElement.DataSourceId;
                if (_definition.DataSourceIndex.TryGetValue(dataSourceId, out var dataSource)) {
                    return dataSource.Range.Data.Description;
                }
                id = dataSourceId;
            }
            else if (element.RangeElement != null) {
                // Retrieve element
                id = element.RangeElement.RangeId;
                if (_definition.RangeIndex.TryGetValue(id, out var rangeDefinition)) {
                    // Use the range description to identify the range
                    return rangeDefinition.Data.Description;
                }
            }
            else {
                throw new System.Exception("Can not determine name of invalid element.");
            }

            // Unknown definition range
            if (_missingRangeNames.TryGetValue(id, out string rangeName)) {
                return rangeName;
            }
            return SR.UnknownElementName;
        }

        /// <summary>
        /// Check if the given range is either empty or contains only whitespace characters
        /// </summary>
        /// <param name="range">The range to check</param>
        /// <returns>True when the range is empty or only contains whitespace; otherwise false </returns>
        private static bool IsEmptyOrWhitespace(C<Range> range) {
            string text = range.Com.Text;
            // The trim set also removes field characters, so blank text alone is not enough. Any
            // field inside the range means it is not empty.
            if (string.IsNullOrEmpty(text) || text.Trim(_trimWhitespaceCharacters).Length == 0) {
                using (var fields = range.Com.Fields.Wrap()) {
                    return fields.Com.Count == 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if the error is an invalid or incomplete range element error
        /// </summary>
        /// <param name="errorType">The type of error to check</param>
        /// <returns>True when the error is an invalid or missing range element; otherwise false</returns>
        private bool IsInvalidRangeElementError(ValidationErrorType errorType) {
            switch (errorType) {
            case ValidationErrorType.RangeMissingBegin:
            case ValidationErrorType.RangeMissingEnd:
            case ValidationErrorType.DataSourceDoesNotExist: // Can only determine the correct name for tags with this error when they are valid
                return true;
            default:
                return false;
            }
        }

        /// <summary>
        /// Check if the contents around a range element tag contain anything else than an empty string or whitespaces
        /// </summary>
        /// <param name="entry">The range element whose surroundings to check</param>
        /// <param name="paragraphIndex">The index of the paragraph holding the element</param>
        /// <returns>True when the element is surrounded by nothing but whitespace; otherwise false</returns>
        private bool IsSingleLineTag(DocElement entry, int paragraphIndex) {
            using (var arena = new DisposableList()) {
                // Retrieve paragraph
                var paragraphs = arena.Set(SourceDocument.Com.Paragraphs.Wrap());
                var paragraph = arena.Set(paragraphs.Com[paragraphIndex].Wrap());

                // Retrieve paragraph start and end
                var paragraphRange = arena.Set(paragraph.Com.Range.Wrap());
                var tagRange = arena.Set(entry.WordField.Com.Code.Wrap());
                // Stepping one character outside the code range keeps the field's own delimiter
                // characters out of the surrounding-text checks.
                int charIndexBeforeStart = tagRange.Com.Start - 1; // Out of tag scope
                int charIndexAfterEnd = tagRange.Com.End + 1; // Out of tag scope

                // Check text before tag
                if (paragraphRange.Com.Start < charIndexBeforeStart) {
                    var rangeBeforeTag = arena.Set(SourceDocument.Com.Range(paragraphRange.Com.Start, charIndexBeforeStart).Wrap());
                    if (!IsEmptyOrWhitespace(rangeBeforeTag)) {
                        return false;
                    }
                }

                // Check text after tag
                if (charIndexAfterEnd < paragraphRange.Com.End) {
                    var rangeAfterTag = arena.Set(SourceDocument.Com.Range(charIndexAfterEnd, paragraphRange.Com.End).Wrap());
                    if (!IsEmptyOrWhitespace(rangeAfterTag)) {
                        return false;
                    }
                }
            }

            // Tags match
            return true;
        }

        /// <summary>
        /// Validate and convert a data source that is outdated
        /// </summary>
        /// <param name="entry">The element to check</param>
        /// <param name="dataSourceId">On success: the data source ID (earlier was outdated (and was converted if not valid, else it was discarded)</param>
        /// <returns>True on success; false on failure</returns>
        private bool TryValidateDataSource(DocElement entry, out string dataSourceId) {
            dataSourceId = entry.DataSourceId;

            // Check referenced data source is an existing data source
            if (_dataSourceConversion != null && _dataSourceConversion.TryGetValue(dataSourceId, out var newDataSourceId)) {
                dataSourceId = newDataSourceId;
                // The setter regenerates the parsed data, and UpdateWordField then writes it into
                // the document. A failed write marks the element corrupt.
                entry.DataSourceId = newDataSourceId;

                // Update element
                if (!entry.UpdateWordField()) {
                    AddError(ValidationErrorType.CorruptElement, entry);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validate the document
        /// </summary>
        /// <returns>True on success; false on failure</returns>
        private bool Validate() {
            // This snapshot of paragraph starts is taken before the walk edits the document. Walk
            // resets the remaining state.
            _rangeElements = new Dictionary<DocDefRange, DocElement>();
            _paragraphIndexes = GetParagraphIndexes(SourceDocument);

            // Validate document
            Walk();

            // Verify expected data sources
            foreach (var dataSource in _rangeStack) {
                // Anything left on the stack besides the root had a begin tag without an end tag,
                // so its begin element is reported.
                if (dataSource != _definition.RootRange) {
                    AddError(ValidationErrorType.RangeMissingEnd, _rangeElements[dataSource]);
                }
            }

            // Check if we have validation errors
            if (_errorEntries.Count > 0) {
                // Handle validation errors
                ExceptionHandler.ThrowAndHandleException(new System.ApplicationException(BuildErrorReport()));
                // Any recorded error gives false, however the report is handled.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validate a unique range element and add error if not
        /// </summary>
        private bool ValidateUniqueRangeElement(DocElement entry) {
            // Initialize variable
            char prefix;
            ValidationErrorType errorType;

            // Check element
            DocModelRange rangeElement = entry.RangeElement;
            if (rangeElement.IsStartElement) {
                // Begin and end tags are tracked apart, e.g. "1Orders" and "0Orders", and compared
                // ignoring case.
                prefix = '1';
                errorType = ValidationErrorType.RangeDuplicateBegin;
            }
            else {
                prefix = '0';
                errorType = ValidationErrorType.RangeDuplicateEnd;
            }

            // Build range identifier
            string rangeIdentifier = prefix + rangeElement.RangeId;

            // Add range identifier
            if (!_uniqueRangeElements.Add(rangeIdentifier)) {
                // Add error entry
                AddError(errorType, entry);
                // AddError has already run. The caller returns without touching the stack.
                return false;
            }
            return true;
        }
    }
}
