using System;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Jalrator.Profit.Office.Client;
using Jalrator.ProfitServer;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The add-in, ExcelTask and the exception handler are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("AnalysisAddIn")]
public class AnalysisAddInCollection : ICollectionFixture<AnalysisAddIn>
{
}

/// <summary>
/// The Profit server stand-in on a free 127.0.0.1 port with a temporary copy of its data folder,
/// and 005 started in the Excel stand-in as the VSTO runtime starts it (once per test process:
/// Globals holds one add-in).
/// </summary>
public class AnalysisAddIn : IDisposable
{
    public const string EnvironmentId = "JLR12345AA";

    private readonly TestServer _server = new TestServer();

    public AnalysisAddIn()
    {
        SettingsManager.Instance.PccSettings.EnvironmentSettings[EnvironmentId] = _server.NewEnvironment();

        Excel = new Excel.Application();
        var addIn = new ThisAddIn(new ExcelApplicationFactory(), null);
        var entryPoint = (IEntryPoint)addIn;
        entryPoint.Initialize(new HostServices(Excel));
        entryPoint.InitializeDataBindings();
        ((IAddInExtension)addIn).RequestService(typeof(IRibbonExtensibility).GUID);
        entryPoint.FinishInitialization();
        AddIn = addIn;

        // WPF does not run here: the test stands in for a host without windows, so progress runs
        // without a dialog and errors are collected instead of shown.
        ManagedExcel.ManagedWorkbooks.WorkbookOpened += (s, e) => NoWindows();
        ManagedExcel.ManagedWorkbooks.WorkbookActivated += (s, e) => NoWindows();
        ManagedExcel.ManagedWorkbooks.WorkbookDeactivated += (s, e) => NoWindows();
        ManagedExcel.ManagedWorkbooks.WorkbookClosed += (s, e) => NoWindows();
        NoWindows();
    }

    public ErrorLog Errors { get; } = new ErrorLog();

    public ThisAddIn AddIn { get; }

    public string DataFolder => _server.DataFolder;

    public Excel.Application Excel { get; }

    public Server Server => _server.Server;

    internal Commands Commands => AddIn.Commands;

    internal ManagedExcelApp ManagedExcel => AddIn.ManagedExcel;

    /// <summary>
    /// Opens analysis A1001 as Profit hands it over: a workbook with an empty admin sheet and its
    /// startup file next to it.
    /// </summary>
    internal ManagedWorkbook OpenAnalysis()
    {
        Excel.Workbooks.Open(CreateAnalysisWorkbook("A1001", false));
        return ManagedExcel.ActiveManagedWoorkbook;
    }

    internal string CreateAnalysisWorkbook(string analysisId, bool unattended)
    {
        string path = Path.Combine(DataFolder, analysisId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xlsb");
        var workbook = Excel.Workbooks.Add();
        ((Excel.Worksheet)workbook.Worksheets[1]).Name = "JalratorAdminSheet";
        workbook.SaveAs(path, Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel12);
        workbook.Close(false);
        new AnalysisStartupInfo(EnvironmentId, "AN", analysisId, AnalysisStartupMode.Maintenance, false, unattended, false)
            .Save(AnalysisStartupInfo.GetStartupFilePath(path));
        return path;
    }

    /// <summary>
    /// Rows of the server's view AN/OMZET as its JSON holds them.
    /// </summary>
    public void SetServerRows(string rowsJson)
    {
        string file = Path.Combine(DataFolder, "views", "AN", "OMZET.json");
        var view = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file));
        view["Rows"] = Newtonsoft.Json.Linq.JArray.Parse(rowsJson);
        File.WriteAllText(file, view.ToString());
    }

    private void NoWindows()
    {
        ManagedExcel.IsInteractive = false;
        ExceptionHandler.Handler = Errors;
    }

    public void Dispose()
    {
        foreach (Excel.Workbook workbook in Excel.Workbooks)
        {
            workbook.Close(false);
        }

        _server.Dispose();
        SettingsManager.Instance.PccSettings.EnvironmentSettings.Remove(EnvironmentId);
    }

    public class ErrorLog : IExceptionHandler
    {
        public System.Collections.Generic.List<Exception> Items { get; } = new System.Collections.Generic.List<Exception>();

        public void Handle(Exception ex)
        {
            Items.Add(ex);
        }

        /// <summary>
        /// WPF does not run here, so the message box on closing a workbook fails to load; that
        /// one is left out.
        /// </summary>
        public void AssertNone()
        {
            var errors = Items.Where(i => !(i is FileNotFoundException && i.StackTrace.Contains("HandleWorkbookBeforeClose"))).ToArray();
            Assert.True(errors.Length == 0, string.Join(Environment.NewLine, errors.Select(i => i.ToString())));
        }
    }

    private class HostServices : IServiceProvider, IHostItemProvider
    {
        private readonly object _application;

        public HostServices(object application)
        {
            _application = application;
        }

        public object GetService(Type serviceType) => serviceType == typeof(IHostItemProvider) ? this : null;

        public object GetHostObject(Type primaryType, string primaryCookie) => _application;
    }
}
