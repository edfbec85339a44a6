/*
 * Exercises AnalysisClient against the test server in several steps. It reads view metadata,
 * prepares member data keyed by a hash of that view and reads the data block by block. It also
 * downloads the analysis file and uploads a changed workbook only while the edit lock is held. The
 * lock on A1001 is released at the end, after which uploads are refused.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis.Client;
using Jalrator.Profit.Office.Client;
using Newtonsoft.Json;
using Xunit;

/// <summary>011's analysis client against the server stand-in's analysis A1001 (locked for jan) and view AN/OMZET.</summary>
[Collection("ClientSettings")]
public class AnalysisClientTests : IClassFixture<ProfitServerFixture>
{
    private readonly ProfitServerFixture _server;

    public AnalysisClientTests(ProfitServerFixture server)
    {
        _server = server;
    }

    [Fact]
    public void Metadata_and_member_data_in_blocks_of_field_columns()
    {
        var client = new AnalysisClient(ProfitServerFixture.EnvironmentId, _server.Environment);

        var view = client.ReadAnalysisMetaData("A1001", false, "").Members.Single().View;
        Assert.Equal(new[] { "Klant", "Jaar", "Omzet" }, view.Fields.Select(f => f.Id));

        // The hash of the view just read tells the server which metadata the client holds. A
        // matching hash makes IsValidMetaData true and yields three block sizes.
        var info = client.PrepareReadMemberData("AN", "OMZET", ObjectHashBuilder.GetHash(view), null, null, null);
        Assert.True(info.IsValidMetaData);
        Assert.Equal(3, info.BlockSizes.Length);
        var first = client.ReadMemberData(info.ChunkId, 0, info.BlockSizes[0]).Data;
        // Each block is UTF-8 JSON holding one array per field column, so columns[0] holds the
        // customer values of the rows in that block.
        var columns = JsonConvert.DeserializeObject<object[][]>(Encoding.UTF8.GetString(first));
        Assert.Equal(new object[] { "Bakker Bouw BV", "Bakker Bouw BV" }, columns[0]);
        Assert.Equal(3, columns.Length);

        // A hash that does not match the view marks the metadata as invalid.
        Assert.False(client.PrepareReadMemberData("AN", "OMZET", new byte[16], null, null, null).IsValidMetaData);
    }

    [Fact]
    public void Analysis_file_download_save_under_the_lock_and_release()
    {
        var client = new AnalysisClient(ProfitServerFixture.EnvironmentId, _server.Environment);
        var file = AnalysisFile.FromDescription(ProfitServerFixture.EnvironmentId, "Omzet per klant", _server.Environment);
        Assert.Equal("A1001", file.AnalysisId);
        Assert.EndsWith(".xlsb", file.Download());
        Assert.Contains("A1001", client.GetSocialAnalysisHandler("Omzet per klant", "Werkgever BV", "P2026"));

        var workbook = Path.Combine(_server.DataFolder, "upload.xlsb");
        File.WriteAllText(workbook, "bewerkte analyse");
        Assert.True(client.HasValidLock("A1001"));
        // The upload succeeds while HasValidLock is true, and the file lands in the analysis
        // folder under the description's name.
        ChunkedFileUploader.UploadFileTaskAsync(workbook, ChunkedFileConstants.FileTypeAnalysis, "AN", "A1001", false, _server.Environment, null, CancellationToken.None).Wait();
        Assert.Equal("bewerkte analyse", File.ReadAllText(Path.Combine(_server.DataFolder, "analyses", "A1001", "Omzet per klant.xlsb")));

        client.ReleaseEditLock("A1001");
        Assert.False(client.HasValidLock("A1001"));
        // After ReleaseEditLock the same upload throws, so the lock is what permits the save.
        Assert.ThrowsAny<System.Exception>(() => ChunkedFileUploader.UploadFileTaskAsync(workbook, ChunkedFileConstants.FileTypeAnalysis, "AN", "A1001", false, _server.Environment, null, CancellationToken.None).Wait());
    }
}
