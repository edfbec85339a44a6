using System;
using System.Collections.Generic;
using System.Text;

namespace Jalrator.Profit.Office
{
    public static class StringExtensions
    {
        /// <summary>
        /// The line break goes only between entries; an empty first text leaves buf empty, so the
        /// next text also gets no leading break.
        /// </summary>
        public static void AppendOnNewLine(this StringBuilder buf, string text)
        {
            if (buf.Length > 0)
                buf.AppendLine();

            buf.Append(text);
        }

        /// <summary>
        /// Extension method to test the provided string to see if it is equal to the String parameter while ignoring the case of the strings.
        /// Uses an ordinal case-insensitive comparison, ignoring culture settings.
        /// </summary>
        /// <param name="a">The first string</param>
        /// <param name="b">The second string</param>
        /// <returns>True if the strings are equal; false otherwise</returns>
        public static bool EqualsAnyCase(this string a, string b)
        {
            // A null string compares equal only to another null.
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Splits on \n and drops a \r right before it, so "a\r\nb\n" gives ["a", "b", ""]: a
        /// trailing newline yields a final empty line. Text with no \n comes back as one element.
        /// </summary>
        public static string[] SplitLines(this string text)
        {
            var index = text.IndexOf('\n');
            if (index >= 0)
            {
                var lines = new List<string>();
                var length = text.Length;

                int previous = 0;
                do
                {
                    int i = index - previous;
                    if (index > 0 && text[index - 1] == '\r') i--;
                    lines.Add(text.Substring(previous, i));

                    previous = index + 1;
                    if (previous >= length)
                    {
                        lines.Add(String.Empty);
                        break;
                    }

                    index = text.IndexOf('\n', previous);
                } while (index != -1);

                if (index == -1)
                    lines.Add(text.Substring(previous));

                return lines.ToArray();
            }

            return new[] { text };
        }
    }
}
