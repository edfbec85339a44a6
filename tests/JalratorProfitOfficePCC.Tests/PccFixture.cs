using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.PCC;
using Jalrator.ProfitServer;
using Xunit;

/// <summary>
/// Gives the PCC tests a display (an Xvfb of their own when none is set), a temporary
/// application-data folder, the server stand-in on a free 127.0.0.1 port over a copy of its data
/// folder, one environment pointed at it (user "jan") and the tray icon.
/// </summary>
public sealed class PccFixture : IDisposable
{
    public const string UserToken = "JanUserToken0001";

    private readonly TestServer _server;

    public PccFixture()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
        {
            string display = ":" + new Random().Next(100, 500);
            // The display ends with the test process, even when that one is ended.
            Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb " + display + " -nolisten tcp & x=$!; while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $x\"") { UseShellExecute = false });
            Thread.Sleep(1000);
            Environment.SetEnvironmentVariable("DISPLAY", display);
        }

        Folder = Path.Combine(Path.GetTempPath(), "pcc-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
        Directory.CreateDirectory(Path.Combine(Folder, "config", "Jalrator Software", "OSCSettings"));
        // Files and URLs open through the xdg-open stand-in.
        XdgOpenLog = Path.Combine(Folder, "xdg-open.log");
        Environment.SetEnvironmentVariable("XDG_OPEN_LOG", XdgOpenLog);
        string stubs = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(stubs, "stubs", "bin")))
            stubs = Path.GetDirectoryName(stubs);
        Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));

        _server = new TestServer();

        EnvironmentSetting = new EnvironmentSetting
        {
            EnvironmentId = Server.Store.EnvironmentId, UserName = "jan", SettingsVersion = 3, UserToken = UserToken,
            WebServiceUrl = Server.Store.BaseUrl, RestServiceUrl = Server.Store.RestUrl, InsiteSite = Server.Store.InsiteUrl
        };
        SettingsManager.Instance.PccSettings.EnvironmentSettings.Add(EnvironmentSetting.EnvironmentId, EnvironmentSetting);
        ProcessIcon = new ProcessIcon();
    }

    public string Folder { get; }

    public string XdgOpenLog { get; }

    public Server Server => _server.Server;

    public EnvironmentSetting EnvironmentSetting { get; }

    internal ProcessIcon ProcessIcon { get; }

    public void Dispose()
    {
        ProcessIcon.Dispose();
        _server.Dispose();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}

[CollectionDefinition("Pcc")]
public class PccCollection : ICollectionFixture<PccFixture>
{
}
