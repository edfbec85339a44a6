/*
 * Checks that DocumentGenerator.WriteStartupInfo stores exported DocumentStartupInfo in a package
 * file's properties. The test builds a minimal package on disk and writes the data into it, then
 * reopens it read-only through OfficeDocumentPropertiesPackage and imports the base64 property
 * value back.
 */
using System;
using System.IO;
using System.IO.Packaging;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.DocGen.Client;
using Xunit;

public class DocumentGeneratorTests
{
    [Fact]
    public void WriteStartupInfo_stores_the_startup_data_in_the_document_properties()
    {
        // A GUID name keeps runs from sharing a file, and a single bare part is enough for the
        // package to take the properties.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
        using (var package = Package.Open(path, FileMode.Create))
        {
            package.CreatePart(new Uri("/word/document.xml", UriKind.Relative), "application/xml");
        }
        try
        {
            byte[] data = new DocumentStartupInfo("ENV1", "SYS", "DOC7", "tok").ExportData();

            new DocumentGenerator().WriteStartupInfo(path, ref data);

            using (var properties = OfficeDocumentPropertiesPackage.Open(path, false))
            {
                var info = DocumentStartupInfo.Import(Convert.FromBase64String(properties[OfficeConstants.PropertyNameDocumentInfo]));
                Assert.Equal("DOC7", info.DocumentId);
                Assert.Equal("tok", info.DocumentToken);
            }
        }
        finally
        {
            File.Delete(path);
        }
    }
}
