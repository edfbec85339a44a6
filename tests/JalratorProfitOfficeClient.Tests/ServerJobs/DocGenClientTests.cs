/*
 * Tests DocGenClient against the test server: reading definition DOC1, editing it under a lock
 * held by one token but not another, and generating a preview. The preview test builds an
 * in-memory package whose text part holds merge fields. It expects the server to return the same
 * package with those fields replaced by data.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.DocGen.Client;
using Jalrator.Profit.Office.DocGen.Data;
using Xunit;

/// <summary>011's DocGenClient against the server stand-in's document definition DOC1 (editable by jan).</summary>
[Collection("ClientSettings")]
public class DocGenClientTests : IClassFixture<ProfitServerFixture>
{
    private readonly ProfitServerFixture _server;

    public DocGenClientTests(ProfitServerFixture server)
    {
        _server = server;
    }

    [Fact]
    public void Definition_lock_save_and_release()
    {
        // The two clients differ only in their token, and the token decides who holds the edit
        // lock on DOC1.
        var jan = new DocGenClient("JanDocumentToken0001", _server.Environment);
        var els = new DocGenClient("ElsUserToken0001", _server.Environment);

        var definition = SerializationHelper.DeserializeFromBytes<CDocDefinition>(jan.GetDocumentDefinitionData("DOC1"));
        Assert.Equal("Offertebrief", definition.Description);
        Assert.Equal("RELATIE", definition.Range.DataSource.View.ViewId);
        Assert.Equal("Bedrag", definition.Range.ChildRanges.Single().DataSource.View.Fields.Last().FieldId);

        Assert.True(jan.IsLockedAndAuthorizedDocument("DOC1", true));
        Assert.False(els.IsLockedAndAuthorizedDocument("DOC1", true));
        // A save under the lock writes the bytes to the definition's file, which is named after
        // its description.
        Assert.True(jan.SaveDocument("DOC1", new byte[] { 1, 2, 3 }));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(_server.DataFolder, "docgen", "DOC1", "Offertebrief.docx")));

        jan.ReleaseEditLock("DOC1");
        // Once the lock is released, SaveDocument returns false instead of throwing. An unknown
        // definition id, by contrast, throws MessageException.
        Assert.False(jan.SaveDocument("DOC1", new byte[] { 4 }));
        Assert.Throws<MessageException>(() => jan.GetDocumentDefinitionData("DOC9"));
    }

    [Fact]
    public void The_preview_fills_the_fields_from_the_data()
    {
        var part = new Uri("/standin/document.txt", UriKind.Relative);
        byte[] document;
        using (var stream = new MemoryStream())
        {
            using (var package = Package.Open(stream, FileMode.Create))
            using (var output = package.CreatePart(part, "text/plain").GetStream())
            {
                var text = Encoding.UTF8.GetBytes("«Naam relatie» te «Plaats»: «Omschrijving»");
                output.Write(text, 0, text.Length);
            }

            // ToArray is read after the package is disposed, so the flushed package bytes are
            // captured.
            document = stream.ToArray();
        }

        // No token is passed, and the preview is still produced.
        var preview = new DocGenClient(null, _server.Environment).GeneratePreview("DOC1", document);

        using (var package = Package.Open(new MemoryStream(preview), FileMode.Open, FileAccess.Read))
        using (var reader = new StreamReader(package.GetPart(part).GetStream()))
            Assert.Equal("Bakker Bouw BV te Utrecht: Advies; Montage", reader.ReadToEnd());
    }
}
