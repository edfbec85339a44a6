/*
 * Converts a plain-text .doc file to PDF through FileConverter in a temporary folder. It then
 * checks that the output starts with the PDF header, carries the text as a PDF string literal, and
 * leaves the source file unchanged.
 */
using System;
using System.IO;
using System.Text;
using Jalrator.Profit.Office.Client;
using Xunit;

public class FileConverterTests
{
    [Fact]
    public void ConvertWordToPdf_exports_the_document_through_word_and_releases_it()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            string source = Path.Combine(folder, "letter.doc");
            string pdf = Path.Combine(folder, "letter.pdf");
            File.WriteAllText(source, "Dear customer");

            using (var converter = new FileConverter())
            {
                converter.ConvertWordToPdf(source, pdf);
            }

            string written = Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
            Assert.StartsWith("%PDF", written);
            Assert.Contains("(Dear customer)", written);
            Assert.Equal("Dear customer", File.ReadAllText(source));
        }
        finally
        {
            // The recursive delete removes both the source and the PDF even when an assert fails.
            Directory.Delete(folder, true);
        }
    }
}
