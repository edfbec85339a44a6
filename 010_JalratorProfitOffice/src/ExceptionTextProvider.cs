/*
 * Turns one exception into two texts. The log text walks the whole inner chain with full type
 * names and stack traces. The user text shows only messages under a heading chosen by how many
 * inner exceptions there are.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Default text provider: a MessageException is shown as it is, any other exception as an
    /// unexpected error; inner exceptions are listed as preceding errors.
    /// </summary>
    public class ExceptionTextProvider : IExceptionTextProvider
    {
        public string GetLogText(Exception ex)
        {
            var buf = new StringBuilder();

            // Each level adds its type and message, then its IExceptionDetails text if that is
            // non-empty, then its stack trace, which is null for an exception that was never
            // thrown.
            for (var current = ex; current != null; current = current.InnerException)
            {
                buf.AppendOnNewLine(current.GetType().FullName + ": " + current.Message);

                if (current is IExceptionDetails details && !string.IsNullOrEmpty(details.Details))
                    buf.AppendOnNewLine(details.Details);

                if (current.StackTrace != null)
                    buf.AppendOnNewLine(current.StackTrace);
            }

            return buf.ToString();
        }

        public string GetUserText(Exception ex)
        {
            var buf = new StringBuilder();

            buf.Append(ex is MessageException ? ex.Message : SR.UnexpectedError + ex.Message);

            var preceding = new List<string>();

            for (var inner = ex.InnerException; inner != null; inner = inner.InnerException)
                preceding.Add(inner.Message);

            if (preceding.Count > 0)
            {
                // Adds a blank line before the list. With one inner exception the singular heading
                // is used; for example, three nested levels give two messages under the plural
                // heading.
                buf.AppendLine();
                buf.AppendOnNewLine((preceding.Count == 1 ? SR.PrecedingError : SR.PrecedingErrors) + ":");

                foreach (var message in preceding)
                    buf.AppendOnNewLine(message);
            }

            return buf.ToString();
        }
    }
}
