using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

/// <summary>
/// Runs Excel in OfficeHost with the add-in, as a user does, on settings in a temporary
/// application-data folder of its own.
/// </summary>
public sealed class OfficeHostRun : IDisposable
{
    public OfficeHostRun(params EnvironmentSetting[] environments)
    {
        Folder = Path.Combine(Path.GetTempPath(), "x002-" + Guid.NewGuid().ToString("N"));
        var settings = new PCCSettings();
        foreach (EnvironmentSetting environment in environments)
        {
            settings.EnvironmentSettings[environment.EnvironmentId] = environment;
        }

        // Under Mono the application-data folder is $XDG_CONFIG_HOME.
        string settingsFolder = Path.Combine(Folder, "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(settingsFolder);
        using (FileStream stream = File.Create(Path.Combine(settingsFolder, "PCCSettings.xml")))
        {
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);
        }
    }

    public string Folder { get; }

    public static EnvironmentSetting Environment(string id, string server, string userToken = null) => new EnvironmentSetting
    {
        EnvironmentId = id,
        UserToken = userToken,
        InsiteSite = server + "insite/",
        WebServiceUrl = server,
        RestServiceUrl = server + "ProfitRestServices/",
        ProxyType = ProxyType.DoNotUseProxy,
    };

    /// <summary>
    /// Whether the add-in opened the page: the shell stand-in (stubs/bin/xdg-open) logs it.
    /// </summary>
    public bool OpenedPage(string url)
    {
        string opened = Path.Combine(Folder, "xdg-open.log");
        return File.Exists(opened) && File.ReadAllText(opened).Contains("open-url " + url);
    }

    /// <summary>
    /// Starts OfficeHost.exe excel JalratorProfitOfficeAddinExcel.dll, types the commands and quit,
    /// and returns what it printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        string host = Path.Combine(baseDirectory, "OfficeHost.exe");
        string arguments = "excel \"" + Path.Combine(baseDirectory, "JalratorProfitOfficeAddinExcel.dll") + "\"";
        bool mono = Type.GetType("Mono.Runtime") != null;
        var start = new ProcessStartInfo(mono ? "mono" : host, mono ? "\"" + host + "\" " + arguments : arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Folder,
        };
        start.EnvironmentVariables["XDG_CONFIG_HOME"] = Folder;
        start.EnvironmentVariables["XDG_OPEN_LOG"] = Path.Combine(Folder, "xdg-open.log");
        start.EnvironmentVariables["PATH"] = ShellStandIn() + Path.PathSeparator + System.Environment.GetEnvironmentVariable("PATH");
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
    /// A workbook file linked to a Profit subject, as Profit hands it out: its POCProps document
    /// property holds the link and its signature.
    /// </summary>
    public string LinkedWorkbook(string environmentId, long subjectId, long subjectTypeId, string fileId, string documentToken)
    {
        string path = Path.Combine(Folder, "Offerte.xlsx");
        new Application().Workbooks.Add().SaveAs(path);
        string data = string.Format("D{0:X}@I{1}@D{2:X}@D{3:X}@D{4:X}@D{5:X}@D{6:X}@I{7}@I{8}@D{9:X}@D{10:X}@D{11:X}@I{12}@I{13}@{14}@L{15}@I{16}@D{17}@I{18}@I{19}~-~*",
            1, environmentId, subjectId, subjectTypeId & 0xFFFFFFFF, 0, 0, 0, "Offerte", string.Empty, 0, 0, 0, string.Empty, "Offerte.xlsx", "H45000", string.Empty, "user", 0, fileId, documentToken);
        var signature = new StringBuilder();
        foreach (byte b in MD5.Create().ComputeHash(Encoding.Default.GetBytes(data)))
        {
            signature.Append(b.ToString("x2"));
        }

        using (OfficeDocumentPropertiesPackage properties = OfficeDocumentPropertiesPackage.Open(path, true))
        {
            properties["POCProps"] = data + "@I" + signature;
        }

        return path;
    }

    /// <summary>
    /// The folder of the shell stand-in (stubs/bin), found above the test's folder.
    /// </summary>
    private static string ShellStandIn()
    {
        for (var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
        {
            string candidate = Path.Combine(folder.FullName, "stubs", "bin");
            if (File.Exists(Path.Combine(candidate, "xdg-open")))
            {
                return candidate;
            }
        }

        return string.Empty;
    }

    public void Dispose()
    {
        try
        {
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }
}
