// Stand-in for the Office host API: the PDF that Word's ExportAsFixedFormat writes, here a plain
// one-page PDF of the document's text lines.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal static class SimplePdf
    {
        public static byte[] Write(string text)
        {
            // Every line goes on one A4 page in 11-point Helvetica with no wrapping or page
            // breaks. Unlike Word's export, text longer than the page runs off it and all
            // formatting is lost.
            var content = new StringBuilder("BT /F1 11 Tf 56 786 Td 14 TL\n");
            foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
            {
                content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
            }
            content.Append("ET");

            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream",
            };

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            Encoding encoding = Encoding.GetEncoding(1252);
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(encoding.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }

            int xref = encoding.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");

            return encoding.GetBytes(pdf.ToString());
        }
    }
}
