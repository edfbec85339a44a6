/*
 * Writes and reads document elements as a pair of nested Word fields: an outer MACROBUTTON field
 * whose code holds the element's field name and its text wrapped in tag characters, and, at the
 * end of that code, an ADDIN field whose Data property carries the encoded element data. Insert
 * creates the pair, TryParse recognises an outer field and reads text and data back, and
 * TryUpdateFieldText and TryUpdateFieldData rewrite one half of an existing pair in place. Data
 * moves between a string and the field's Data as Latin-1 bytes packed two per UTF-16 character,
 * and both directions must agree on that packing.
 */
namespace Jalrator.Profit.Office.DocGen
{
	using Jalrator.Profit.Office.Client;
	using Microsoft.Office.Interop.Word;
	using System;
	using System.Text;


    /// <summary>
    /// Model voor een geparseerd develd.
    /// </summary>
	internal class ParsedField
	{
        /// <summary>
        /// The names written after MACROBUTTON and ADDIN identify the element kind; a field code
        /// whose second word is neither element name is not treated as an element.
        /// </summary>
        private const String _elementNamePrefix = "AFASDCGNLMNT_";
        private const String _fieldNameField = _elementNamePrefix + "FLD";
        private const String _fieldNameFieldData = _elementNamePrefix + "DT_FLD";
        private const String _fieldNameRange = _elementNamePrefix + "RNG";
        private const String _fieldNameRangeData = _elementNamePrefix + "DT_RNG";

        private const String _fieldTypeMacroButton = "MACROBUTTON";
        private const String _fieldTypeAddin = "ADDIN";

		/// <summary>
		/// One row with an opening and a closing tag per element type, indexed by the integer value
		/// of DocElementType, so the row order must follow that enum's numbering.
		/// </summary>
		private static readonly char[,] _tags = new char[,] { { '«', '»' }, { '[', ']' } };
        /// <summary>
        /// Code page 28591 is ISO-8859-1, which maps each character to exactly one byte;
        /// GetFieldData and SetFieldData rely on that to pack the data string into the field's
        /// Data.
        /// </summary>
        private static readonly Encoding _westernEuropeIsoEncoding = Encoding.GetEncoding(28591);

		private DocElementType _elementType;
		private string _text;
		private string _data;

		public ParsedField(DocElementType elementType, string text, string data)
		{
			_elementType = elementType;
			_data = data;
			// Text is stored trimmed, and empty or whitespace-only text becomes the
			// unknown-element name, so Text is never empty.
			_text = text.Trim();

			if (_text.Length == 0)
			{
				_text = Jalrator.SR.UnknownElementName;
			}
		}

        public void Insert(ManagedDocument document, C<Range> insertRange = null)
        {
            using (DisposableList disposables = new DisposableList())
            {
                C<Fields> fields = document.NativeDocument.Com.Fields.Wrap(disposables);
                C<Selection> selection = document.WordApp.NativeApp.Selection.Wrap(disposables);
                // The code is MACROBUTTON, the field-name constant for this type and the text
                // enclosed in that type's tag pair, separated by single spaces.
                string fieldCode = _fieldTypeMacroButton + " " + this.GetFieldName() + " " + WrapText(_text, _elementType);
                C<Range> mainRange = insertRange ?? selection.Com.Range.Wrap(disposables);
                C<Field> fieldDef = fields.Com.Add(mainRange.Com, WdFieldType.wdFieldEmpty, fieldCode, false).Wrap(disposables);

                C<Range> codeRange = fieldDef.Com.Code.Wrap(disposables);

                // Verwijder witruimte rond de informatie bereikcode
                codeRange.Com.Text = codeRange.Com.Text.Trim();

                if (_elementType == DocElementType.Range)
                {
                    using (var codeFont = codeRange.Com.Font.Wrap())
                    {
                        // Geef de broninformatie blauw weer om het verschil in weergave met dekking broninformatie om te duiden
                        codeFont.Com.Color = WdColor.wdColorBlue;
                    }
                }

                // The data field is created in a second step, inside the outer field's code, so
                // that TryGetDataField later finds it as the only nested field there.
                fieldCode = _fieldTypeAddin + " " + GetDataFieldName(_elementType);
                codeRange = fieldDef.Com.Code.Wrap(disposables);
                // Collapsing the re-read code range to its end makes the data field go after the
                // trimmed code instead of replacing it.
                codeRange.Com.Start = codeRange.Com.End;

                C<Field> dataFieldDef = fields.Com.Add(codeRange.Com, WdFieldType.wdFieldEmpty, fieldCode, false).Wrap(disposables);
                C<Range> dataCodeRange = dataFieldDef.Com.Code.Wrap(disposables);

                // Verwijder witruimte rond de veldcode
                dataCodeRange.Com.Text = dataCodeRange.Com.Text.Trim();
                SetFieldData(dataFieldDef, _data);
            }
        }

        /// <summary>
        /// Verkrijg de brongegevens van het dataveld dat is gekoppeld aan het opgegeven weergaveveld.
        /// </summary>
        public static bool TryGetFieldData(C<Field> field, DocElementType elementType, out string data)
        {
            using (C<Range> outerFieldCodeRange = field.Com.Code.Wrap())
            {
                return TryGetFieldData(outerFieldCodeRange, elementType, out data);
            }
        }

        /// <summary>
        /// NoMatch when the code does not start with MACROBUTTON (compared case-sensitively) or the
        /// next word is neither element name; Invalid when the element is recognised but lies
        /// outside the main text story or has no matching data field, in which case the result
        /// still carries the text with null data; Success otherwise.
        /// </summary>
        public static FieldParsingResult TryParse(C<Field> field, out ParsedField result)
        {
            using (C<Range> fieldCode = field.Com.Code.Wrap())
            {
                LineParser parser = new LineParser(fieldCode.Com.Text);

                if (parser.GetNextWordOrNull() == _fieldTypeMacroButton)
                {
                    string info = parser.GetNextWordOrNull();
                    DocElementType? elementType = null;

                    if (_fieldNameField.EqualsAnyCase(info))
                    {
                        elementType = DocElementType.Field;
                    }
                    else if (_fieldNameRange.EqualsAnyCase(info))
                    {
                        elementType = DocElementType.Range;
                    }

                    if (elementType.HasValue)
                    {
                        // UnWrapText falls back to the unknown-element name when no non-blank text
                        // sits between the tags.
                        string text = UnWrapText(parser.GetRemainder(), elementType.Value);
                        string data;

                        if ((fieldCode.Com.StoryType == WdStoryType.wdMainTextStory)
                                && TryGetFieldData(fieldCode, elementType.Value, out data))
                        {
                            result = new ParsedField(elementType.Value, text, data);
                            return FieldParsingResult.Success;
                        }
                        else
                        {
                            result = new ParsedField(elementType.Value, text, null);
                            return FieldParsingResult.Invalid;
                        }
                    }
                }
            }

            result = null;
            return FieldParsingResult.NoMatch;
        }

        /// <summary>
        /// Returns false, leaving the document unchanged, when the outer field has no single nested
        /// ADDIN field with this element type's data name.
        /// </summary>
        public bool TryUpdateFieldData(C<Field> field)
        {
            using (C<Range> outerFieldCodeRange = field.Com.Code.Wrap())
            {
                C<Field> dataField = null;

                try
                {
                    if (TryGetDataField(outerFieldCodeRange, _elementType, out dataField))
                    {
                        SetFieldData(dataField, _data);
                        return true;
                    }
                }
                finally
                {
                    // The data field returned by TryGetDataField belongs to this method, so it is
                    // released even when writing the data throws.
                    Disposer.Dispose(ref dataField);
                }

                return false;
            }
        }

        public bool TryUpdateFieldText(C<Field> field)
        {
            using (C<Range> outerFieldCodeRange = field.Com.Code.Wrap())
            {
                // Check of het veld information veld heeft
                int codeRangeStart = outerFieldCodeRange.Com.Start;
                // Tag positions are found in the code text and then shifted by the code range's
                // start to become document positions; the replaced range runs from the opening tag
                // through the closing tag, so the tags are rewritten together with the text.
                string text = outerFieldCodeRange.Com.Text;
                LineParser parser = new LineParser(text);

                if (parser.GetNextWordOrNull() == _fieldTypeMacroButton)
                {
                    string fieldname = parser.GetNextWordOrNull();
                    DocElementType? elementType = null;

                    if (_fieldNameField.EqualsAnyCase(fieldname))
                    {
                        elementType = DocElementType.Field;
                    }
                    else if (_fieldNameRange.EqualsAnyCase(fieldname))
                    {
                        elementType = DocElementType.Range;
                    }

                    int startIndex, endIndex;

                    if (elementType.HasValue && TryGetTagPositions(text, elementType.Value, out startIndex, out endIndex))
                    {
                        startIndex += codeRangeStart;
                        endIndex += codeRangeStart;

                        using (var doc = outerFieldCodeRange.Com.Document.Wrap())
                        using (var info = doc.Com.Range(startIndex, endIndex + 1).Wrap())
                        {
                            string newText = WrapText(_text, _elementType);

                            // Writing only on a difference leaves the document untouched when the
                            // text is already current; true is returned in both cases.
                            if (info.Com.Text != newText)
                            {
                                info.Com.Text = newText;
                            }

                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Informatie veld brongegevens.
        /// </summary>
        public String Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Het type doc model van dit geparseerde veld.
        /// </summary>
        public DocElementType ElementType
        {
            get { return _elementType; }
        }

        /// <summary>
        /// Tekstvertoning van het veld.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        private static string GetDataFieldName(DocElementType elementType)
        {
            switch (elementType)
            {
                case DocElementType.Field:
                    return _fieldNameFieldData;
                case DocElementType.Range:
                    return _fieldNameRangeData;
                default:
                    throw new Exception("Unknown type: " + elementType.ToString());
            }
        }

        private static string GetFieldData(C<Field> field)
        {
            // Reverses SetFieldData: each UTF-16 character of Data is split into its two
            // little-endian bytes, and each byte is read back as one Latin-1 character. Example: a
            // Data character 0x4241 becomes the bytes 0x41 0x42 and so the string "AB".
            string text = _westernEuropeIsoEncoding.GetString(Encoding.Unicode.GetBytes(field.Com.Data));
            int length = text.Length;

            // A trailing zero character comes from the padding byte SetFieldData adds for
            // odd-length data or from a terminator in the data itself; only one such character is
            // dropped.
            if ((length > 0) && text[length - 1] == 0)
            {
                return text.Substring(0, length - 1);
            }

            return text;
        }

        private string GetFieldName()
        {
            switch (_elementType)
            {
                case DocElementType.Field:
                    return _fieldNameField;
                case DocElementType.Range:
                    return _fieldNameRange;
                default:
                    throw new Exception("Unknown type: " + _elementType.ToString());
            }
        }

        private static void SetFieldData(C<Field> field, string data)
        {
            byte[] bytes = _westernEuropeIsoEncoding.GetBytes(data);

            // Data is a UTF-16 string, so bytes are consumed in pairs and an odd count is padded
            // with a zero byte. Example: "ABC" gives 0x41 0x42 0x43, padded to four bytes, which
            // become the characters 0x4241 and 0x0043.
            if ((bytes.Length % 2) != 0)
            {
                Array.Resize(ref bytes, bytes.Length + 1);
            }

            field.Com.Data = Encoding.Unicode.GetString(bytes);
        }

        /// <summary>
        /// Verkrijg het dataveld binnen de veldcode van het informatie veld.
        /// </summary>
        private static bool TryGetDataField(C<Range> outerFieldCodeRange, DocElementType elementType, out C<Field> dataField)
        {
            using (C<Fields> fields = outerFieldCodeRange.Com.Fields.Wrap())
            {
                // Exactly one nested field is required; with none or several, the element is
                // treated as having no data field.
                if (fields.Com.Count == 1)
                {
                    using (C<Field> field = fields.Com[1].Wrap())
                    using (C<Range> fieldCodeRange = field.Com.Code.Wrap())
                    {
                        LineParser parser = new LineParser(fieldCodeRange.Com.Text);

                        if ((parser.GetNextWordOrNull() == _fieldTypeAddin)
                                && (parser.GetNextWordOrNull() == GetDataFieldName(elementType)))
                        {
                            // The field is rewrapped as an owner before the using block disposes
                            // the local wrapper; callers release the returned field in their
                            // finally blocks.
                            dataField = field.WrapAsOwner();
                            return true;
                        }
                    }
                }
            }

            dataField = null;
            return false;
        }

        /// <summary>
        /// Probeer de gegevens van het dataveld binnen de veldcode te verkrijgen.
        /// </summary>
        private static bool TryGetFieldData(C<Range> outerFieldCodeRange, DocElementType elementType, out string data)
        {
            C<Field> dataField = null;

            try
			{
                if (TryGetDataField(outerFieldCodeRange, elementType, out dataField))
                {
                    data = GetFieldData(dataField);
                    return true;
                }
            }
            finally
            {
                Disposer.Dispose(ref dataField);
            }

            data = null;
            return false;
        }

        private static bool TryGetTagPositions(string text, DocElementType elementType, out int startIndex, out int endIndex)
        {
            int iElementType = (int)elementType;

            // Succeeds only when an opening tag exists before the last character and the last
            // closing tag lies after it; a missing closing tag gives -1 and fails. Example: with «
            // and » as the pair, "«Naam»" gives start 0 and end 5.
            startIndex = text.IndexOf(_tags[iElementType, 0]);

            if (startIndex >= 0 && startIndex < (text.Length - 1))
            {
                endIndex = text.LastIndexOf(_tags[iElementType, 1]);
                return ((endIndex - startIndex) >= 1);
            }

            endIndex = 0;
            return false;
        }

        private static string UnWrapText(string text, DocElementType elementType)
        {
            int startIndex, endIndex;

            // The extra check requires at least one character between the tags, so an empty pair
            // also yields the unknown-element name.
            if (TryGetTagPositions(text, elementType, out startIndex, out endIndex)
                    && endIndex - startIndex > 1)
            {
                string innerText = text.Substring(startIndex + 1, endIndex - startIndex - 1).Trim();

                if (innerText.Length > 0)
                {
                    return innerText;
                }
            }

            return Jalrator.SR.UnknownElementName;
        }

        private static string WrapText(string text, DocElementType elementType)
        {
            int iElementType = (int)elementType;
            return _tags[iElementType, 0].ToString() + text + _tags[iElementType, 1].ToString();
        }
	}
}
