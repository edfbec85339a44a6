using System.IO;
using System.Linq;
using System.Reflection;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// Runs Word in OfficeHost with the add-in, as a user does (a process per session, typed commands),
/// on settings in a temporary application-data folder of its own holding the given environments.
/// </summary>
public sealed class WordSession : OfficeHostProcess
{
    public WordSession(params EnvironmentSetting[] environments)
        : base("word", "JalratorProfitOfficeAddinWord.dll", environments)
    {
    }

    /// <summary>
    /// What the shell stand-in (stubs/bin/xdg-open) was asked to open, with the pages it fetched.
    /// </summary>
    public string OpenedUrls
    {
        get { return File.Exists(OpenedLog) ? File.ReadAllText(OpenedLog) : string.Empty; }
    }

    /// <summary>
    /// Types the commands, wait and quit, and returns what OfficeHost printed.
    /// </summary>
    public override string Run(params string[] commands)
    {
        return base.Run(commands.Concat(new[] { "wait" }).ToArray());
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
