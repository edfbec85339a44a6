/*
 * Checks OfficeDocumentPropertiesPackage on a minimal package holding one workbook part. Long
 * values are stored as 255-character slices named name, name_1, name_2 and read back joined.
 * Removing or shortening a value drops its slices. StoredNames reads the raw property names from
 * /docProps/custom.xml. CreatePackage is internal, so AnalysisTests builds its stored files the
 * same way.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using Jalrator.Profit.Office;
using Xunit;

public class OfficeDocumentPropertiesTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public OfficeDocumentPropertiesTests()
    {
        Directory.CreateDirectory(_folder);
    }

    public void Dispose()
    {
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Writes a single part, so that Package.Open later finds a valid package to add properties to.
    /// </summary>
    internal static void CreatePackage(string path)
    {
        using (var package = Package.Open(path, FileMode.Create))
        {
            var part = package.CreatePart(new Uri("/xl/workbook.xml", UriKind.Relative), "application/xml");
            using (var writer = new StreamWriter(part.GetStream()))
                writer.Write("<workbook/>");
        }
    }

    private static string[] StoredNames(string path)
    {
        using (var package = Package.Open(path, FileMode.Open, FileAccess.Read))
        using (var stream = package.GetPart(new Uri("/docProps/custom.xml", UriKind.Relative)).GetStream())
            return XElement.Load(stream).Elements().Select(i => (string)i.Attribute("name")).ToArray();
    }

    [Fact]
    public void LongValueIsSlicedSavedReadBackAndRemovedWhole()
    {
        var path = Path.Combine(_folder, "doc.docx");
        // 510 characters plus 9 give two full 255-character slices and a third slice of 9, hence
        // three stored names.
        var value = new string('x', 255) + new string('y', 255) + "token-end";
        CreatePackage(path);

        using (var properties = OfficeDocumentPropertiesPackage.Open(path, true))
        {
            properties["token"] = value;
            properties["other"] = "kort";
        }

        Assert.Equal(new[] { "token", "token_1", "token_2", "other" }, StoredNames(path));
        using (var properties = OfficeDocumentPropertiesPackage.Open(path, false))
        {
            Assert.Equal(value, properties["token"]);
        }

        using (var properties = OfficeDocumentPropertiesPackage.Open(path, true))
        {
            // The first remove deletes all three slices and returns true; the second finds nothing
            // and returns false.
            Assert.True(properties.RemoveProperty("token"));
            Assert.False(properties.RemoveProperty("token"));
        }

        Assert.Equal(new[] { "other" }, StoredNames(path));
        using (var properties = OfficeDocumentPropertiesPackage.Open(path, false))
        {
            // A missing property reads as an empty string, not null.
            Assert.Equal("", properties["token"]);
            Assert.Equal("kort", properties["other"]);
        }
    }

    [Fact]
    public void ShorterValueDropsLeftoverSlices()
    {
        var path = Path.Combine(_folder, "book.xlsx");
        CreatePackage(path);

        // The stream overload is used here on a stream opened for reading and writing.
        using (var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
        using (var properties = OfficeDocumentPropertiesPackage.Open(stream))
        {
            // 600 characters make three slices; setting "b" afterwards leaves only the base name.
            properties["info"] = new string('a', 600);
            properties["info"] = "b";
            // A null value throws rather than removing the property.
            Assert.Throws<Exception>(() => properties["info"] = null);
        }

        Assert.Equal(new[] { "info" }, StoredNames(path));
    }
}
