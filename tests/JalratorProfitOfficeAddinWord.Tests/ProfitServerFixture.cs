using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Client;

/// <summary>
/// The Profit server stand-in, started on a free 127.0.0.1 port with a temporary copy of its data
/// folder.
/// </summary>
public sealed class ProfitServerFixture : TestServer
{
    public EnvironmentSetting Environment => NewEnvironment();

    /// <summary>The uploads holding a file of that name.</summary>
    public string[] Uploads(string fileName)
    {
        return Directory.GetDirectories(Path.Combine(DataFolder, "files", "upload"))
            .Select(d => Path.Combine(d, fileName)).Where(File.Exists).ToArray();
    }
}
