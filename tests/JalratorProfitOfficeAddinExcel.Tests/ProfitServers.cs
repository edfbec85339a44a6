using System.IO;
using System.Linq;

/// <summary>
/// The Profit server stand-in on a free 127.0.0.1 port, on a temporary copy of its data folder.
/// </summary>
public sealed class ProfitServerRun : TestServer
{
    public const string EnvironmentId = "JLR12345AA";
    public const string UserToken = "JanUserToken0001";
    public const string DocumentToken = "JanDocumentToken0001";

    /// <summary>
    /// The ids of the uploads holding a file of that name.
    /// </summary>
    public string[] UploadsOf(string fileName)
    {
        string uploads = Path.Combine(DataFolder, "files", "upload");
        return Directory.Exists(uploads)
            ? Directory.GetDirectories(uploads).Where(d => File.Exists(Path.Combine(d, fileName))).Select(Path.GetFileName).ToArray()
            : new string[0];
    }
}
