using System;
using System.IO;
using System.Linq;
using System.Net;
using Jalrator.Profit.Office.Client;

/// <summary>
/// Starts the Profit server stand-in on a free 127.0.0.1 port with a temporary copy of its data
/// folder, and an environment pointing at it (also in SettingsManager, for code that looks it up).
/// </summary>
public class ProfitServerFixture : TestServer
{
    public const string EnvironmentId = "JLR12345AA";
    public const string UserToken = "JanUserToken0001";

    public ProfitServerFixture()
    {
        Environment = NewEnvironment(UserToken);
        SettingsManager.Instance.PccSettings.EnvironmentSettings[EnvironmentId] = Environment;

        // Mono starts URLs through xdg-open: the stand-in in stubs/bin logs them here.
        XdgOpenLog = Path.Combine(DataFolder, "xdg-open.log");
        System.Environment.SetEnvironmentVariable("XDG_OPEN_LOG", XdgOpenLog);
        var stubsBin = FindUp("stubs/bin");
        System.Environment.SetEnvironmentVariable("PATH", stubsBin + Path.PathSeparator + System.Environment.GetEnvironmentVariable("PATH"));
    }

    public string XdgOpenLog { get; }

    public EnvironmentSetting Environment { get; }

    /// <summary>The page at the URL, as xdg-open fetches it.</summary>
    public string Fetch(string url) => new WebClient().DownloadString(url);

    /// <summary>Waits for the xdg-open stand-in (it runs apart from the caller) to log the URL.</summary>
    public bool WasOpened(string url)
    {
        for (int i = 0; i < 100; i++, System.Threading.Thread.Sleep(100))
            if (File.Exists(XdgOpenLog) && File.ReadAllText(XdgOpenLog).Contains("end-url " + url + " rc=0"))
                return true;
        return false;
    }

    /// <summary>The id of the single upload holding a file of that name, or null.</summary>
    public string UploadIdOf(string fileName)
    {
        var uploads = Path.Combine(DataFolder, "files", "upload");
        return Directory.GetDirectories(uploads).Where(d => File.Exists(Path.Combine(d, fileName))).Select(Path.GetFileName).SingleOrDefault();
    }

    public override void Dispose()
    {
        base.Dispose();
        SettingsManager.Instance.PccSettings.EnvironmentSettings.Remove(EnvironmentId);
    }

    private static string FindUp(string relative)
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
        {
            var candidate = Path.Combine(dir.FullName, relative);
            if (Directory.Exists(candidate))
                return candidate;
        }

        throw new DirectoryNotFoundException(relative);
    }
}
