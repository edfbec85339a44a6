using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Core;
using OfficeHost;
using Word = Microsoft.Office.Interop.Word;

// Each session points the process's XDG_CONFIG_HOME at its own settings, so sessions run one by one.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in Word with the add-in started as OfficeHost starts it (an application domain of its
/// own, so statics start fresh), with a settings folder of its own holding the given environments.
/// </summary>
public sealed class WordSession : IDisposable
{
    private readonly HostForm _host;

    public WordSession(params EnvironmentSetting[] environments)
    {
        Folder = Path.Combine(Path.GetTempPath(), "w004-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
        string settingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(settingsFolder);
        var settings = new PCCSettings();
        foreach (EnvironmentSetting environment in environments)
            settings.EnvironmentSettings.Add(environment.EnvironmentId, environment);
        using (var stream = File.Create(Path.Combine(settingsFolder, "PCCSettings.xml")))
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);

        string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        _host = HostForm.CreateInNewDomain("word", baseDirectory);
        _host.CaptureOutput();
        _host.StartAddIn(Path.Combine(baseDirectory, "JalratorProfitOfficeAddinWord.dll"));
    }

    public string Folder { get; }

    /// <summary>
    /// Runs OfficeHost commands and returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        int start = _host.Output.Length;
        foreach (string command in commands)
            _host.Execute(command);
        return _host.Output.Substring(start);
    }

    /// <summary>
    /// Waits until the add-in's background work has printed the text (OfficeHost's wait command
    /// reads the whole thread pool, which the test runner keeps busy); returns all output so far.
    /// </summary>
    public string WaitFor(string text, int seconds = 30)
    {
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        while (!_host.Output.Contains(text) && stopwatch.Elapsed.TotalSeconds < seconds)
            System.Threading.Thread.Sleep(50);
        return _host.Output;
    }

    public void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// An environment whose services are at the url (nothing listening there when none is given).
    /// </summary>
    public static EnvironmentSetting Environment1(string url = "http://127.0.0.1:9/")
    {
        return new EnvironmentSetting
        {
            EnvironmentId = "ENV1", UserName = "user", EnvironmentKey = "key",
            WebServiceUrl = url, InsiteSite = url + "insite", RestServiceUrl = url,
        };
    }

    /// <summary>
    /// Writes a document file with text, document variables and a Profit link in its POCProps
    /// property, as Profit hands documents out.
    /// </summary>
    public string WriteDocument(string name, DocumentSettings link, params string[] variables)
    {
        var word = new Word.Application();
        Word.Document document = word.Documents.Add();
        document.Text = "Text of " + name;
        for (int i = 0; i + 1 < variables.Length; i += 2)
            document.Variables.Add(variables[i], variables[i + 1]);
        if (link != null)
            ((DocumentPropertyCollection)document.CustomDocumentProperties).Add("POCProps", false, MsoDocProperties.msoPropertyTypeString, PropertyString(link), null);
        string path = Path.Combine(Folder, name);
        document.SaveAs(path);
        document.Close();
        return path;
    }

    /// <summary>
    /// The Profit link as Profit writes it into the POCProps document property, signed with its hash.
    /// </summary>
    public static string PropertyString(DocumentSettings s)
    {
        string hash = (string)typeof(DocumentSettings).GetMethod("GetHash", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(s, null);
        long subjectType = s.SubjectTypeId & 0xFFFFFFFF;
        return string.Format("D{0:X}@I{1}@D{2:X}@D{3:X}@D{4:X}@D{5:X}@D{6:X}@I{7}@I{8}@D{9:X}@D{10:X}@D{11:X}@I{12}@I{13}@{14}@L@I{15}@D{16}@I{17}@I{18}~-~*@I{19}",
            s.Version, s.EnvironmentId, s.SubjectId, subjectType, s.SubjectFileId, s.BasicContactId, s.FiscalYear,
            s.SubjectDescription, s.SubjectText, s.FeatureValue1, s.FeatureValue2, s.FeatureValue3, s.SubjectReference,
            s.FileName, s.DateTimeString, s.ProfitUser, s.SaveAsPdf, s.FileId, s.DocumentToken, hash);
    }

    public static DocumentSettings Link(long subjectTypeId = -1, string fileName = "Offer", long saveAsPdf = 0, string environmentId = "ENV1")
    {
        return new DocumentSettings
        {
            Version = 1, EnvironmentId = environmentId, SubjectTypeId = subjectTypeId, SubjectDescription = "Offer",
            SubjectText = "Text", SubjectReference = "REF", FileName = fileName, DateTimeString = "H45000.5",
            ProfitUser = "jan", SaveAsPdf = saveAsPdf, FileId = "F1", DocumentToken = "JanDocumentToken0001",
        };
    }

    /// <summary>
    /// The text of a document file, as the stand-in Word reads it.
    /// </summary>
    public static string TextOf(string path)
    {
        var word = new Word.Application();
        Word.Document document = word.Documents.Open(path, ReadOnly: true);
        string text = document.Text;
        document.Close();
        return text;
    }
}
