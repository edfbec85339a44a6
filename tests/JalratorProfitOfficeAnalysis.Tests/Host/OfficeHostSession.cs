using System;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Analysis;
using Jalrator.ProfitServer;
using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// Excel in OfficeHost with 005 loaded, as a user starts it (OfficeHost.exe excel
/// JalratorProfitOfficeAnalysis.dll), against the server stand-in on a free 127.0.0.1 port with a
/// copy of its data; settings and the add-in's event log in a temporary folder of its own.
/// </summary>
public sealed class OfficeHostSession : OfficeHostProcess
{
    public const string EnvironmentId = "JLR12345AA";

    private readonly TestServer _server = new TestServer();

    public OfficeHostSession()
        : base("excel", "JalratorProfitOfficeAnalysis.dll")
    {
        WriteSettings(_server.NewEnvironment());
        Variables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Folder, "eventlog");
    }

    public string DataFolder => _server.DataFolder;

    public Server Server => _server.Server;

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
    /// What OfficeHost printed for one typed command.
    /// </summary>
    public static string Step(string output, string command)
    {
        int start = output.IndexOf("> " + command + "\n");
        int end = output.IndexOf("\n> ", start + 1);
        return output.Substring(start, (end < 0 ? output.Length : end + 1) - start);
    }

    public override void Dispose()
    {
        _server.Dispose();
        base.Dispose();
    }
}
