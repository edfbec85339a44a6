using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Jalrator.ProfitServer;

/// <summary>
/// The Profit server stand-in on a free 127.0.0.1 port, on a temporary copy of its data folder.
/// </summary>
public sealed class ProfitServerRun : IDisposable
{
    public const string EnvironmentId = "JLR12345AA";
    public const string UserToken = "JanUserToken0001";
    public const string DocumentToken = "JanDocumentToken0001";

    public ProfitServerRun()
    {
        DataFolder = Path.Combine(Path.GetTempPath(), "x002-server-" + Guid.NewGuid().ToString("N"));
        CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), DataFolder);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new Server(port, DataFolder);
        Server.Start();
    }

    public Server Server { get; }

    public string DataFolder { get; }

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

    public void Dispose()
    {
        Server.Dispose();
        try
        {
            Directory.Delete(DataFolder, true);
        }
        catch (IOException)
        {
        }
    }

    private static void CopyFolder(string source, string target)
    {
        Directory.CreateDirectory(target);
        foreach (string file in Directory.GetFiles(source))
        {
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        }

        foreach (string folder in Directory.GetDirectories(source))
        {
            CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }
    }
}
