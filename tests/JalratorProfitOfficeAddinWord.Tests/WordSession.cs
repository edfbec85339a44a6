using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// Runs Word in OfficeHost with the add-in, as a user does (a process per session, typed commands),
/// on settings in a temporary application-data folder of its own holding the given environments.
/// </summary>
public sealed class WordSession : IDisposable
{
    public WordSession(params EnvironmentSetting[] environments)
    {
        Folder = Path.Combine(Path.GetTempPath(), "w004-" + Guid.NewGuid().ToString("N"));
        // Under Mono the application-data folder is $XDG_CONFIG_HOME.
        string settingsFolder = Path.Combine(Folder, "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(settingsFolder);
        var settings = new PCCSettings();
        foreach (EnvironmentSetting environment in environments)
            settings.EnvironmentSettings.Add(environment.EnvironmentId, environment);
        using (var stream = File.Create(Path.Combine(settingsFolder, "PCCSettings.xml")))
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);
    }

    public string Folder { get; }

    /// <summary>
    /// What the shell stand-in (stubs/bin/xdg-open) was asked to open, with the pages it fetched.
    /// </summary>
    public string OpenedUrls
    {
        get
        {
            string log = Path.Combine(Folder, "xdg-open.log");
            return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        }
    }

    /// <summary>
    /// Starts OfficeHost.exe word JalratorProfitOfficeAddinWord.dll, types the commands, wait and
    /// quit, and returns what it printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        string host = Path.Combine(baseDirectory, "OfficeHost.exe");
        string arguments = "word \"" + Path.Combine(baseDirectory, "JalratorProfitOfficeAddinWord.dll") + "\"";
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
        start.EnvironmentVariables["PATH"] = ShellStandIn() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
        using (Process process = Process.Start(start))
        {
            process.StandardInput.WriteLine(string.Join("\n", commands) + "\nwait\nquit");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    public void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    private static string ShellStandIn()
    {
        for (var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
        {
            string candidate = Path.Combine(folder.FullName, "stubs", "bin");
            if (File.Exists(Path.Combine(candidate, "xdg-open")))
                return candidate;
        }

        return string.Empty;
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
