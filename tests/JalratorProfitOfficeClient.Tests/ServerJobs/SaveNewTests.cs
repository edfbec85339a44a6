/*
 * Runs SaveInProfitCommand for a new document through FakeManagedApplication. It checks the upload
 * on the test server, the savefile page the command opens, and that no chunk folders are left
 * behind. The second test uses an unknown token to check that a failed upload surfaces as
 * ApplicationException with the FileUploadFailed text.
 */
using System;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Addin.Client;
using Xunit;
using AddinSR = Jalrator.Profit.Office.Addin.Client.SR;

/// <summary>Save in Profit (new document) through 011's command against the server stand-in.</summary>
[Collection("ClientSettings")]
public class SaveNewTests : IClassFixture<ProfitServerFixture>
{
    private readonly ProfitServerFixture _server;

    public SaveNewTests(ProfitServerFixture server)
    {
        _server = server;
    }

    /// <summary>
    /// A file up to 5 MiB goes up whole, a larger one in chunks; then the savefile page for the
    /// new file id is opened.
    /// </summary>
    [Theory]
    [InlineData("Brief.txt", 1000)]
    [InlineData("Groot.bin", 6 * 1024 * 1024)]
    public void Save_in_Profit_uploads_the_document_and_opens_the_savefile_page(string fileName, int size)
    {
        // Values cycle through 0 to 250, so in the 6 MiB case the chunk boundaries fall on
        // differing bytes and a chunk out of order would change the content.
        var content = Enumerable.Range(0, size).Select(i => (byte)(i % 251)).ToArray();
        new FakeManagedApplication(_server.Environment, fileName, content);

        // The error is recorded rather than asserted at once, so the upload checks run first.
        var error = Record.Exception(() => AppCommands.SaveInProfitCommand.ExecuteInner(null, new Progress<int>()));

        var fileId = _server.UploadIdOf(fileName);
        Assert.NotNull(fileId);
        Assert.Equal(content, File.ReadAllBytes(_server.Store.GetUpload(fileId)));
        var url = _server.Store.InsiteUrl + "savefile?fileiddata=" + fileId;
        Assert.Null(error);
        Assert.True(_server.WasOpened(url));
        var page = _server.Fetch(url);
        Assert.Contains(fileName, page);
        Assert.Contains(size.ToString(), page);
        var chunks = Path.Combine(_server.DataFolder, "chunks");
        // Either no chunks folder exists or it is empty, so the chunked upload leaves nothing
        // behind.
        Assert.False(Directory.Exists(chunks) && Directory.GetDirectories(chunks).Any());
    }

    [Fact]
    public void A_failed_upload_is_reported_as_such()
    {
        new FakeManagedApplication(_server.NewEnvironment("unknown-token"), "Geweigerd.bin", new byte[6 * 1024 * 1024]);

        var error = Assert.ThrowsAny<ApplicationException>(() => AppCommands.SaveInProfitCommand.ExecuteInner(null, new Progress<int>()));

        Assert.Equal(AddinSR.FileUploadFailed, error.Message);
        Assert.Null(_server.UploadIdOf("Geweigerd.bin"));
    }
}
