using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.ProfitServer;

/// <summary>
/// The Profit server stand-in, started on a free 127.0.0.1 port with a temporary copy of its data
/// folder.
/// </summary>
public sealed class ProfitServerFixture : IDisposable
{
    public ProfitServerFixture()
    {
        DataFolder = Path.Combine(Path.GetTempPath(), "w004-psdata-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), DataFolder);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new Server(port, DataFolder);
        Server.Start();
    }

    public Server Server { get; }

    public DataStore Store => Server.Store;

    public string DataFolder { get; }

    public EnvironmentSetting Environment => new EnvironmentSetting
    {
        EnvironmentId = Store.EnvironmentId, UserName = "jan", UserToken = "JanUserToken0001",
        WebServiceUrl = Store.BaseUrl, InsiteSite = Store.InsiteUrl, RestServiceUrl = Store.RestUrl,
        SettingsVersion = 3, ProxyType = ProxyType.DoNotUseProxy,
    };

    /// <summary>The uploads holding a file of that name.</summary>
    public string[] Uploads(string fileName)
    {
        return Directory.GetDirectories(Path.Combine(DataFolder, "files", "upload"))
            .Select(d => Path.Combine(d, fileName)).Where(File.Exists).ToArray();
    }

    public void Dispose()
    {
        Server.Dispose();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }

    private static void CopyFolder(string source, string target)
    {
        Directory.CreateDirectory(target);
        foreach (var file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        foreach (var dir in Directory.GetDirectories(source))
            CopyFolder(dir, Path.Combine(target, Path.GetFileName(dir)));
    }
}
