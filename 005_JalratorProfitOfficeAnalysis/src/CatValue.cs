using System;
using System.Globalization;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// A category value with its type: decimal for Numeric, DateTime for Date, string for Text;
    /// null stands for the empty value.
    /// </summary>
    internal class CatValue
    {
        public CatValue(CategoryValueType valueType, object value)
        {
            ValueType = valueType;
            Value = value;
        }

        public object Value { get; private set; }

        public CategoryValueType ValueType { get; private set; }

        /// <summary>
        /// Text shown for a value in the current culture; null gives an empty text.
        /// </summary>
        public static string GetDisplayText(object value, CategoryValueType valueType)
        {
            if (value == null)
                return string.Empty;

            switch (valueType)
            {
                case CategoryValueType.Numeric:
                    return ((decimal)value).ToString("G29", CultureInfo.CurrentCulture);
                case CategoryValueType.Date:
                    return ((DateTime)value).ToString("d", CultureInfo.CurrentCulture);
                default:
                    return (string)value;
            }
        }

        /// <summary>
        /// Parses user input in the current culture; throws a MessageException on invalid input.
        /// </summary>
        public static object ParseInput(string text, CategoryValueType valueType)
        {
            object result;
            if (!TryParseInput(text, valueType, out result))
            {
                throw new MessageException(valueType == CategoryValueType.Date ? SR.InvalidDate(text) : SR.InvalidNumber(text));
            }
            return result;
        }

        /// <summary>
        /// Empty input parses to null (the empty value) for every type.
        /// </summary>
        public static bool TryParseInput(string text, CategoryValueType valueType, out object result)
        {
            result = null;
            if (string.IsNullOrEmpty(text))
                return true;

            switch (valueType)
            {
                case CategoryValueType.Numeric:
                    decimal number;
                    if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
                        return false;
                    result = number;
                    return true;
                case CategoryValueType.Date:
                    DateTime date;
                    if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                        return false;
                    result = date;
                    return true;
                default:
                    result = text;
                    return true;
            }
        }

        /// <summary>
        /// The value as a constant in an English formula (dates as serial numbers).
        /// </summary>
        public string GetFormulaText()
        {
            switch (ValueType)
            {
                case CategoryValueType.Numeric:
                    return ((decimal)Value).ToString(CultureInfo.InvariantCulture);
                case CategoryValueType.Date:
                    return ((DateTime)Value).ToOADate().ToString(CultureInfo.InvariantCulture);
                default:
                    return GetFormulaString((string)Value);
            }
        }

        public static string GetFormulaString(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
