using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.ProfitServer;

/// <summary>
/// The Profit server stand-in (stubs/ProfitServer) on a free 127.0.0.1 port, over a temporary copy
/// of the data folder next to the tests.
/// </summary>
public class TestServer : IDisposable
{
    public TestServer()
    {
        DataFolder = Path.Combine(Path.GetTempPath(), "profit-server-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), DataFolder);
        // Binding port 0 lets the system choose a free port, which is read back and released
        // before the server binds it.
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

    /// <summary>
    /// The server's environment as user jan has it in his settings.
    /// </summary>
    public EnvironmentSetting NewEnvironment(string userToken = "JanUserToken0001") => new EnvironmentSetting
    {
        EnvironmentId = Store.EnvironmentId,
        UserName = "jan",
        UserToken = userToken,
        WebServiceUrl = Store.BaseUrl,
        InsiteSite = Store.InsiteUrl,
        RestServiceUrl = Store.RestUrl,
        SettingsVersion = 3,
        ProxyType = ProxyType.DoNotUseProxy
    };

    public virtual void Dispose()
    {
        Server.Dispose();
        // The server is disposed before deletion; an IOException while deleting is swallowed, so
        // the copy may remain.
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }

    /// <summary>
    /// Copies files first, then recurses into each subfolder, rebuilding the tree under target.
    /// </summary>
    private static void CopyFolder(string source, string target)
    {
        Directory.CreateDirectory(target);
        foreach (var file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        foreach (var dir in Directory.GetDirectories(source))
            CopyFolder(dir, Path.Combine(target, Path.GetFileName(dir)));
    }
}
