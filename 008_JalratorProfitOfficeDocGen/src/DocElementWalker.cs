namespace Jalrator.Profit.Office.DocGen
{
    using Jalrator.Profit.Office.Client;
    using Microsoft.Office.Interop.Word;
    using System;


    /// <summary>
    /// Bezoekt alle informatie bereik elementen van het document en roept de juiste bezoek methode voor elk element op die specifiek is voor het element dat wordt gevonden.
    /// </summary>
    internal abstract class DocElementWalker
    {
        private C<Document> _sourceDocument;

        protected DocElementWalker(C<Document> sourceDocument)
        {
            _sourceDocument = sourceDocument;
        }

        public C<Document> SourceDocument
        {
            get { return _sourceDocument; }
        }

        /// <summary>
        /// Ontvang informatie over velden die zijn gevonden in het document index tabel.
        /// </summary>
        protected virtual void ProcessFieldElement(DocElement entry)
        {
        }

        /// <summary>
        /// Ontvang informatie over elementen die ongeldig werden bevonden in het document index tabel.
        /// </summary>
        protected virtual void ProcessInvalidElement(DocElement entry)
        {
        }

        /// <summary>
        /// Ontvang informatie over bereiken die zijn gevonden in het document index tabel.
        /// </summary>
        protected virtual void ProcessRangeElement(DocElement entry)
        {
        }

        /// <summary>
        /// Doorloop alle velden in het document index tabel.
        /// </summary>
        protected virtual void Walk()
        {
            using (DocElementIndex index = DocElementIndex.Create(_sourceDocument))
            {
                foreach (DocElement entry in index.Entries)
                {
                    if (entry.IsValid)
                    {
                        if (entry.FieldElement != null)
                        {
                            this.ProcessFieldElement(entry);
                        }
                        else if (entry.RangeElement != null)
                        {
                            this.ProcessRangeElement(entry);
                        }
                        else
                        {
                            // A valid entry must be either a field or a range. Anything else is
                            // treated as a broken index.
                            throw new Exception("Missing valid element.");
                        }
                    }
                    else
                    {
                        this.ProcessInvalidElement(entry);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Bezoek Wordfields en zorg ervoor passend weer te geven indien het weergaveveld de code of een benaming in het documenttekstveld weergeeft.
    /// </summary>
	internal class DocumentCodeVisualizer : DocElementWalker
	{
        /// <summary>
        /// In code view the display text is "name→data". The first arrow separates the readable
        /// name from the code.
        /// </summary>
        private const Char _codeDelimiter = '→';

        private bool _isCodeVisible;


        private DocumentCodeVisualizer(C<Document> sourceDocument, bool isCodeVisible)
            : base(sourceDocument)
        {
            _isCodeVisible = isCodeVisible;
        }

        public static bool IsCodeMainlyVisible(C<Document> doc)
        {
            return DocumentCodeStatistics.IsCodeMainlyVisibleCore(doc);
        }

        public static bool IsCodeVisible(ParsedField field)
        {
            return (field.Text.IndexOf(_codeDelimiter) >= 0);
        }

        public static void SetCodeVisibilty(C<Document> document, bool isCodeVisible)
        {
            var walker = new DocumentCodeVisualizer(document, isCodeVisible);
            walker.Walk();
        }

        /// <summary>
        /// Switching to code view appends the data after the arrow. Switching back removes it. If
        /// the user edited the code shown after the arrow, that edited code is written back as the
        /// field's data.
        /// </summary>
        public static void SetCodeVisibilty(DocElement entry, bool isCodeVisible)
        {
            ParsedField field = entry.ParsedField;

            string innerFieldText, outerFieldCode;
            ParseText(field.Text, out innerFieldText, out outerFieldCode);

            string newText;
            string newData = null;

            if (isCodeVisible)
            {
                // The code is already visible and matches the data, so nothing is written.
                if (outerFieldCode != null && field.Data.EqualsAnyCase(outerFieldCode))
                {
                    return;
                }

                // An old arrow suffix is replaced rather than stacked, because innerFieldText
                // excludes it.
                newText = innerFieldText + _codeDelimiter + field.Data;
            }
            else
            {
                newText = innerFieldText;

                if (outerFieldCode != null && !field.Data.EqualsAnyCase(outerFieldCode))
                {
                    newData = outerFieldCode;

                    // This writes newData as soon as it is chosen. newData is still set, so the
                    // later block below skips when the data now matches.
                    if (!field.TryUpdateFieldData(entry.WordField))
                    {
                        DocumentValidator.MarkInvalidField(entry.WordField, innerFieldText + " " + Jalrator.SR.ValidatedElementErrorSuffix);
                    }
                }
            }

            bool triggerError = false;

            // The text is written before the data. A failed text update skips the data write, and
            // the field is then marked invalid once.
            if (newText != null && field.Text != newText)
            {
                field.Text = newText;
                triggerError = !field.TryUpdateFieldText(entry.WordField);
            }

            if (!triggerError && newData != null && field.Data != newData)
            {
                field.Data = newData;
                triggerError = !field.TryUpdateFieldData(entry.WordField);
            }

            if (triggerError)
            {
                DocumentValidator.MarkInvalidField(entry.WordField, innerFieldText + " " + Jalrator.SR.ValidatedElementErrorSuffix);
            }
        }

        protected override void ProcessFieldElement(DocElement entry)
        {
            this.SetCodeVisibilty(entry);
        }

        protected override void ProcessRangeElement(DocElement entry)
        {
            this.SetCodeVisibilty(entry);
        }

        private static void ParseText(string text, out string originalText, out string data)
        {
            int delimiterIndex = text.IndexOf(_codeDelimiter);

            if (delimiterIndex >= 0)
            {
                // An arrow at position 0 yields the unknown-element name instead of an empty name.
                // An arrow at the end yields a null code.
                originalText = (delimiterIndex > 0) ? text.Substring(0, delimiterIndex) : Jalrator.SR.UnknownElementName;
                data = (delimiterIndex < (text.Length - 1)) ? text.Substring(delimiterIndex + 1) : null;
            }
            else
            {
                originalText = text;
                data = null;
            }
        }

        private void SetCodeVisibilty(DocElement entry)
        {
            SetCodeVisibilty(entry, _isCodeVisible);
        }


        /// <summary>
        /// Bezoek Wordfields om de mate waarin broncodes worden weergegeven te meten.
        /// </summary>
        private class DocumentCodeStatistics : DocElementWalker
        {
            private int _visibleCodeCount;
            private int _totalElementCount;


            private DocumentCodeStatistics(C<Document> sourceDocument)
                : base(sourceDocument)
            {
            }

            /// <summary>
            /// Controleert de document dat meer dan de helft van de velden is aangepast om de velddata weergeven als code.
            ///    </summary>
            /// <remarks>
            ///    Hiermee herkennen we de toestand dat het document is geopenteerd in de code weergave modus en zo de CodeVisibility van het document bij te werken, zodat we niet in een situatie terecht komen waarin we de documentcode weergave toggle menu buttons als gesplitst weergeven.</remarks>
            public static bool IsCodeMainlyVisibleCore(C<Document> document)
            {
                var walker = new DocumentCodeStatistics(document);
                walker.Walk();
                return walker.IsMainlyShowingCodes();
            }

            protected override void ProcessFieldElement(DocElement entry)
            {
                this.ValidateCodeVisibilty(entry.ParsedField);
            }

            protected override void ProcessRangeElement(DocElement entry)
            {
                this.ValidateCodeVisibilty(entry.ParsedField);
            }

            private bool IsMainlyShowingCodes()
            {
                // The test is strictly more than half, using integer division. With 5 elements, 3
                // visible counts as mainly showing codes; with 4 elements, 3 are needed.
                return (_totalElementCount > 0)
                        && (_visibleCodeCount > (_totalElementCount / 2));
            }

            private void ValidateCodeVisibilty(ParsedField field)
            {
                if (IsCodeVisible(field))
                {
                    _visibleCodeCount++;
                }

                _totalElementCount++;
            }
        }
    }
}
