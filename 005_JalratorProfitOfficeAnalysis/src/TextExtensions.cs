using System;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// String helpers beside 010's StringExtensions (that name is taken there).
    /// </summary>
    internal static class TextExtensions
    {
        /// <summary>
        /// Ordinal comparison ignoring case, like EqualsAnyCase.
        /// </summary>
        public static int CompareAnyCase(this string a, string b)
        {
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public static char LastCharacter(this string text)
        {
            return text[text.Length - 1];
        }
    }
}
