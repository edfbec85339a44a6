/*
 * Represents document elements as a display text plus an encoded data string, in two kinds: fields
 * that name a field of a data source, and range markers that name a range and say whether they
 * start or end it. GetData encodes each kind in a fixed pattern, and each static TryParse decodes
 * a ParsedField's Data back into a model with the matching regex, so the two must stay in step.
 * Insert passes the text, element type and encoded data to a new ParsedField, which writes the
 * Word fields.
 */
namespace Jalrator.Profit.Office.DocGen
{
	using global::Jalrator;
	using Jalrator.Profit.Office.Client;
	using Microsoft.Office.Interop.Word;
	using System;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;


	/// <summary>
	///   Basis voor informatie bereiken en informatie velden.</summary>
	internal abstract class DocModelElement
	{
		private string _text;

		protected DocModelElement(string text)
		{
			_text = text;
		}

		public abstract string GetData();

		/// <summary>
		/// Invoegen an document.
		/// </summary>
		public void Insert(ManagedDocument document, C<Range> insertRange = null)
		{
			// The data string is built at insert time, so values changed beforehand through the
			// DataSourceId or RangeId setters are what gets written; ParsedField also trims the
			// text and replaces empty text with the unknown-element name.
			ParsedField field = new ParsedField(this.ElementType, _text, this.GetData());
			field.Insert(document, insertRange);
		}

		public string Text
		{
			get { return _text; }
		}

		public abstract DocElementType ElementType
		{
			get;
		}
	}


	internal class DocModelField : DocModelElement
	{
		/// <summary>
		/// Group 1 is the field id and group 2 the data source id; the lazy groups stop at the
		/// first "~B" and the next "@", so an id containing either sequence would not round-trip.
		/// Example: "D1@INaam~BKlant@I\0" yields field id "Naam" and data source id "Klant".
		/// </summary>
		private static Regex _fieldDataRegex = new Regex(@"^D1@I(.*?)~B(.*?)@",
														 RegexOptions.IgnoreCase);

		private string _dataSourceId;
		private string _fieldId;

		public DocModelField(string dataSourceId, string fieldId, string text)
			: base(text)
		{
			_dataSourceId = dataSourceId;
			_fieldId = fieldId;
		}

		public static bool TryParse(ParsedField field, out DocModelField result)
		{
			Match fieldMatch = DocModelField._fieldDataRegex.Match(field.Data);

			if (fieldMatch.Success)
			{
				string fieldId = fieldMatch.Groups[1].Value;
				string dataSourceId = fieldMatch.Groups[2].Value;
				result = new DocModelField(dataSourceId, fieldId, field.Text);
				return true;
			}

			result = null;
			return false;
		}

		public string DataSourceId
		{
			get { return _dataSourceId; }
			set { _dataSourceId = value; }
		}

		public string FieldId
		{
			get { return _fieldId; }
		}

		public override string GetData()
		{
			// The field id follows "@I" and the data source id follows "~B", matching the regex
			// groups, while the constructor takes the data source id first.
			return string.Format("D1@I{0}~B{1}@I\0", _fieldId, _dataSourceId);
		}

        public override DocElementType ElementType
        {
            get { return DocElementType.Field; }
        }
    }


	/// <summary>
	///   Domein model van een informatie bereik.</summary>
	internal class DocModelRange : DocModelElement
	{
        /// <summary>
        /// Het document modules engine voorvoeg dat wordt weergegeven voor het opstart element in het document tekstveld.
        /// </summary>
        public static readonly string RangeStartPrefix = Jalrator.SR.RangeStartPrefix + " ";

        /// <summary>
        /// Het document modules engine voorvoeg dat wordt weergegeven voor het einde element in het document tekstveld.
        /// </summary>
        public static readonly string RangeEndPrefix = Jalrator.SR.RangeEndPrefix + " ";

		private static Regex _rangeDataRegex = new Regex(@"^D1@I(.*?)@L(\d)?",
														 RegexOptions.IgnoreCase);

		private string _rangeId;
		private bool _isStartElement;


		public DocModelRange(string rangeId, bool isStartElement, string text)
			: base(text)
		{
			_rangeId = rangeId;
			_isStartElement = isStartElement;
		}

		public override string GetData()
		{
			var builder = new StringBuilder();
			builder.Append("D1@I");
			builder.Append(_rangeId);
			builder.Append("@L");

			if (_isStartElement)
			{
				builder.Append('1');
			}

			builder.Append('\0');
			return builder.ToString();
		}

		public static bool TryParse(ParsedField field, out DocModelRange range)
		{
			Match rangeMatch = DocModelRange._rangeDataRegex.Match(field.Data);

			if (rangeMatch.Success)
			{
				string rangeId = rangeMatch.Groups[1].Value;
				bool isStartElement = (rangeMatch.Groups[2].Success && (rangeMatch.Groups[2].Value[0] == '1'));
				string text = field.Text;

				// The prefix shown in the document text is removed so the model holds the bare
				// name; anything that is not a start marker is checked against the end prefix.
				text = StripPrefix(text, (isStartElement) ? RangeStartPrefix : RangeEndPrefix);
				range = new DocModelRange(rangeId, isStartElement, text);
				return true;
			}

			range = null;
			return false;
		}

        public override DocElementType ElementType
		{
			get { return DocElementType.Range; }
		}

		public bool IsStartElement
		{
			get { return _isStartElement; }
		}

		public string RangeId
		{
			get { return _rangeId; }
			set { _rangeId = value; }
		}

        /// <summary>
        /// Verwijder de voorvoeg tekst van de gegeven tekst, wanneer dit op deze tekst voorkomt.
        /// </summary>
        /// <remarks>
        /// Dit is gewenst voor de veldcode weergave op het document tekstveld.</remarks>
        private static string StripPrefix(string text, string prefix)
        {
            int prefixLength = prefix.Length;

            // Text that equals the prefix exactly is kept as it is, so the result is never empty.
            if (text.StartsWith(prefix) && text.Length > prefixLength)
            {
                return text.Substring(prefixLength);
            }

            return text;
        }
    }
}
