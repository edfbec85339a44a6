using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Jalrator.Profit.Office.Client;
using Jalrator.ProfitServer;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// Excel in OfficeHost with 005 loaded, as a user starts it (OfficeHost.exe excel
/// JalratorProfitOfficeAnalysis.dll), against the server stand-in on a free 127.0.0.1 port with a
/// copy of its data; settings and the add-in's event log in a temporary folder of its own.
/// </summary>
public sealed class OfficeHostSession : IDisposable
{
    public const string EnvironmentId = "JLR12345AA";

    public OfficeHostSession()
    {
        Folder = Path.Combine(Path.GetTempPath(), "a013-" + Guid.NewGuid().ToString("N"));
        DataFolder = Path.Combine(Folder, "data");
        CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), DataFolder);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new Server(port, DataFolder);
        Server.Start();

        var settings = new PCCSettings();
        settings.EnvironmentSettings[EnvironmentId] = new EnvironmentSetting
        {
            EnvironmentId = EnvironmentId,
            UserName = "jan",
            UserToken = "JanUserToken0001",
            WebServiceUrl = Server.Store.BaseUrl,
            InsiteSite = Server.Store.InsiteUrl,
            RestServiceUrl = Server.Store.RestUrl,
            SettingsVersion = 3,
            ProxyType = ProxyType.DoNotUseProxy
        };

        // Under Mono the application-data folder is $XDG_CONFIG_HOME.
        string settingsFolder = Path.Combine(Folder, "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(settingsFolder);
        using (FileStream stream = File.Create(Path.Combine(settingsFolder, "PCCSettings.xml")))
        {
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);
        }
    }

    public string DataFolder { get; }

    public string Folder { get; }

    public Server Server { get; }

    /// <summary>
    /// What the add-in wrote to the event log (Mono keeps it in files here).
    /// </summary>
    public string EventLog
    {
        get
        {
            string folder = Path.Combine(Folder, "eventlog");
            return Directory.Exists(folder)
                ? string.Join(Environment.NewLine, Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(File.ReadAllText))
                : string.Empty;
        }
    }

    /// <summary>
    /// An analysis workbook of A1001 as Profit hands it over: an empty admin sheet, and (with a
    /// mode) its startup file next to it.
    /// </summary>
    public string AnalysisWorkbook(string name, AnalysisStartupMode? mode = null, bool unattended = false)
    {
        string path = Path.Combine(Folder, name);
        Excel.Workbook workbook = new Excel.Application().Workbooks.Add();
        ((Excel.Worksheet)workbook.Worksheets[1]).Name = "JalratorAdminSheet";
        workbook.SaveAs(path);
        workbook.Close(false);
        if (mode != null)
        {
            new AnalysisStartupInfo(EnvironmentId, "AN", "A1001", mode.Value, false, unattended, false).Save(AnalysisStartupInfo.GetStartupFilePath(path));
        }

        return path;
    }

    /// <summary>
    /// Starts OfficeHost with the add-in, types the commands and quit, and returns what it printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        string host = Path.Combine(baseDirectory, "OfficeHost.exe");
        string arguments = "excel \"" + Path.Combine(baseDirectory, "JalratorProfitOfficeAnalysis.dll") + "\"";
        bool mono = Type.GetType("Mono.Runtime") != null;
        var start = new ProcessStartInfo(mono ? "mono" : host, mono ? "\"" + host + "\" " + arguments : arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Folder,
        };
        start.EnvironmentVariables["XDG_CONFIG_HOME"] = Folder;
        start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Folder, "eventlog");
        using (Process process = Process.Start(start))
        {
            process.StandardInput.WriteLine(string.Join("\n", commands) + "\nquit");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// What OfficeHost printed for one typed command.
    /// </summary>
    public static string Step(string output, string command)
    {
        int start = output.IndexOf("> " + command + "\n");
        int end = output.IndexOf("\n> ", start + 1);
        return output.Substring(start, (end < 0 ? output.Length : end + 1) - start);
    }

    public void Dispose()
    {
        Server.Dispose();
        try
        {
            Directory.Delete(Folder, true);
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
