using System;
using System.IO;
using System.Runtime.Serialization;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen.Client;
using Jalrator.ProfitServer;
using OfficeHost;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// The server stand-in on 127.0.0.1 (a copy of its shipped data) and the stand-in Word with 008
/// started as OfficeHost starts it, in this application domain, so the add-in's statics are at
/// hand. Settings point the environment at the server. One session serves all tests, one at a time.
/// </summary>
public sealed class DocGenSession : IDisposable
{
    public const string DocumentId = "DOC1";
    public const string DocumentToken = "JanDocumentToken0001";

    private readonly TestServer _server;
    private readonly HostForm _host;
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _writer;

    public DocGenSession()
    {
        Folder = Path.Combine(Path.GetTempPath(), "d008-" + Guid.NewGuid().ToString("N"));
        _server = new TestServer();
        EnvironmentId = Server.Store.EnvironmentId;

        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
        string settingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(settingsFolder);
        var settings = new PCCSettings();
        settings.EnvironmentSettings.Add(EnvironmentId, new EnvironmentSetting
        {
            EnvironmentId = EnvironmentId, UserName = "jan", EnvironmentKey = "key",
            WebServiceUrl = Server.Store.BaseUrl, InsiteSite = Server.Store.InsiteUrl, RestServiceUrl = Server.Store.RestUrl,
        });
        using (var stream = File.Create(Path.Combine(settingsFolder, "PCCSettings.xml")))
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);

        // What the host and the add-in print is kept for Run.
        _writer = TextWriter.Synchronized(_output);
        Console.SetOut(_writer);
        _host = HostForm.Create("word");
        _host.StartAddIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalratorProfitOfficeDocGen.dll"));
        // Errors the add-in reports are kept here instead of shown in a window.
        ExceptionHandler.Handler = Errors;
    }

    public string Folder { get; }

    public Server Server => _server.Server;

    public string EnvironmentId { get; }

    public RecordingHandler Errors { get; } = new RecordingHandler();

    public string DataFolder => Path.Combine(_server.DataFolder, "docgen", DocumentId);

    public bool IsLocked => Server.Store.HasLock("docgen:" + DocumentId, "jan");

    public Word.Application Word => Jalrator.Profit.Office.DocGen.Globals.ThisAddIn.Application;

    /// <summary>
    /// Runs OfficeHost commands and returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        lock (_writer)
            _output.GetStringBuilder().Clear();
        foreach (string command in commands)
            _host.Execute(command);
        lock (_writer)
            return _output.ToString();
    }

    /// <summary>
    /// A template file with some text, as Profit hands it out: its startup info in a .init file
    /// beside it, or in the document property that 011's DocumentGenerator writes.
    /// </summary>
    public string WriteTemplate(string name, bool startupInfoInProperty = false, string text = "Geachte heer,\r", string environmentId = null)
    {
        var word = new Word.Application();
        Word.Document document = word.Documents.Add();
        document.Text = text;
        string path = Path.Combine(Folder, name);
        document.SaveAs(path);
        document.Close();
        var info = new DocumentStartupInfo(environmentId ?? EnvironmentId, "DG", DocumentId, DocumentToken);
        if (startupInfoInProperty)
        {
            byte[] data = info.ExportData();
            new DocumentGenerator().WriteStartupInfo(path, ref data);
        }
        else
        {
            info.Save(DocumentStartupInfo.GetStartupFilePath(path));
        }

        return path;
    }

    public void Dispose()
    {
        if (!_host.Quitted)
            Run("quit");
        _server.Dispose();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    public sealed class RecordingHandler : IExceptionHandler
    {
        public System.Collections.Generic.List<Exception> Handled { get; } = new System.Collections.Generic.List<Exception>();

        public void Handle(Exception ex) => Handled.Add(ex);
    }
}

[CollectionDefinition("word")]
public class WordCollection : ICollectionFixture<DocGenSession>
{
}
