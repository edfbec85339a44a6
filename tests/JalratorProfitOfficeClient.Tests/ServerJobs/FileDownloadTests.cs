/*
 * Downloads a file from the fileconnector URL with the environment's user token and compares it
 * with the stored copy. With an unknown token, GetFileAsync returns null rather than throwing.
 */
using System.IO;
using System.Threading.Tasks;
using Jalrator.Profit.Office.Client;
using Xunit;

/// <summary>A file Profit has made ready, fetched through 011's FileDownloader from the fileconnector.</summary>
[Collection("ClientSettings")]
public class FileDownloadTests : IClassFixture<ProfitServerFixture>
{
    private readonly ProfitServerFixture _server;

    public FileDownloadTests(ProfitServerFixture server)
    {
        _server = server;
    }

    [Fact]
    public async Task A_stored_file_is_downloaded_with_the_user_token_and_refused_without_a_known_one()
    {
        var url = _server.Store.BaseUrl + "fileconnector/PCC01/1001";

        // The returned value is the local path of the downloaded file.
        var path = await FileDownloader.GetFileAsync(_server.Environment, url, "Jaaroverzicht.txt", true);

        Assert.Equal(File.ReadAllText(_server.Store.GetFile("PCC01", "1001")), File.ReadAllText(path));
        Assert.Null(await FileDownloader.GetFileAsync(_server.NewEnvironment("unknown-token"), url, "Jaaroverzicht.txt", true));
    }
}
