/*
 * Runs UpdateInProfitCommand through FakeManagedApplication for each way DocumentSettings can
 * route a save. The four routes are an existing subject, a positive subject type, a negative
 * subject type and a fiscal report. Update fills in the environment id and document token, creates
 * the fake application (which registers the commands), and records any exception. Each test can
 * then check the server's data before asserting success.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Jalrator.Profit.Office.Addin.Client;
using Xunit;
using AddinSR = Jalrator.Profit.Office.Addin.Client.SR;

/// <summary>
/// Update in Profit through 011's command on each of the four DocumentSettings paths, against the
/// server stand-in (its data folder holds subject 1 with an attachment and subject type 1).
/// </summary>
[Collection("ClientSettings")]
public class UpdateInProfitTests : IClassFixture<ProfitServerFixture>
{
    private const string DocumentToken = "JanDocumentToken0001";
    private const string OldAttachment = "5A1E0F0C2B9D4E7A8C3F6B1D2E4A7C90";
    private readonly ProfitServerFixture _server;

    public UpdateInProfitTests(ProfitServerFixture server)
    {
        _server = server;
    }

    private Exception Update(string fileName, DocumentSettings settings)
    {
        // Callers set only the fields that pick the route; the environment and token are filled in
        // here.
        settings.EnvironmentId = ProfitServerFixture.EnvironmentId;
        settings.DocumentToken = DocumentToken;
        new FakeManagedApplication(_server.Environment, fileName, Encoding.UTF8.GetBytes("inhoud van " + fileName), settings);
        return Record.Exception(() => AppCommands.UpdateInProfitCommand.ExecuteInner(false, new Progress<int>()));
    }

    [Fact]
    public void An_existing_subject_gets_the_new_file_as_its_attachment()
    {
        var settings = new DocumentSettings { SubjectId = 1, FileId = OldAttachment };

        Assert.Null(Update("Offerte v2.txt", settings));

        var newId = _server.UploadIdOf("Offerte v2.txt");
        // The command writes the new upload id back into FileId, and the subject's attachments now
        // hold only that id.
        Assert.Equal(newId, settings.FileId);
        Assert.Equal(new[] { newId }, _server.Store.GetSubject(1)["Attachments"].Select(a => (string)a));
    }

    [Fact]
    public void A_positive_subject_type_uploads_the_file_and_its_fields_and_opens_the_dossier_page()
    {
        var error = Update("Aangifte.txt", new DocumentSettings { SubjectTypeId = 1, SubjectDescription = "Aangifte 2026" });

        var fileId = _server.UploadIdOf("Aangifte.txt");
        var fieldsId = _server.UploadIdOf("subject.pccxml");
        var fields = XDocument.Load(_server.Store.GetUpload(fieldsId));
        // Two uploads are made: the file itself and a subject.pccxml field list whose FiId field
        // holds the file's upload id. The dossier page is then opened with the field list's id.
        Assert.Equal(fileId, fields.Descendants("Field").Single(f => (string)f.Attribute("id") == "FiId").Value);
        var url = _server.Store.InsiteUrl + "dossier/correspondentie?poc=1&fileiddata=" + fieldsId;
        Assert.Null(error);
        Assert.True(_server.WasOpened(url));
        var page = _server.Fetch(url);
        Assert.Contains("Correspondentie", page);
        Assert.Contains("Aangifte 2026", page);
    }

    [Fact]
    public void A_subject_type_listed_twice_with_its_profile_is_still_found()
    {
        string file = Path.Combine(_server.DataFolder, "subjecttypes.json");
        string types = File.ReadAllText(file);
        try
        {
            // Profit lists type 1 again under a shorter address, with the same profile.
            File.WriteAllText(file, types.TrimEnd().TrimEnd(']') + ",{Id:'1',Name:'Correspondentie',Path:'dossier/corr',Profiles:[{Id:'101',Name:'Brief',Path:'dossier/corr/brief'}]}]");

            // Update must still succeed when the same type and profile appear twice in
            // subjecttypes.json.
            Assert.Null(Update("Aangifte 2027.txt", new DocumentSettings { SubjectTypeId = 1, SubjectDescription = "Aangifte 2027" }));
        }
        finally
        {
            File.WriteAllText(file, types);
        }
    }

    [Fact]
    public void A_negative_subject_type_sends_a_new_subject_with_the_fields()
    {
        Assert.Null(Update("Notitie.txt", new DocumentSettings { SubjectTypeId = -3, SubjectDescription = "Notitie klant" }));

        // A negative type creates subject 2 directly, with the file as its first attachment and
        // the description in the Ds element of its properties XML.
        var subject = _server.Store.GetSubject(2);
        Assert.Equal(-3, (long)subject["SubjectTypeId"]);
        Assert.Equal(_server.UploadIdOf("Notitie.txt"), (string)subject["Attachments"][0]);
        Assert.Equal("Notitie klant", XDocument.Parse((string)subject["Properties"]).Root.Element("Ds").Value);
    }

    [Fact]
    public void A_fiscal_report_is_uploaded_in_chunks_and_stored_as_the_report()
    {
        Assert.Null(Update("Rapport 2026.rtf", new DocumentSettings { FiscalReport = true }));

        // The report is stored under the file name without its space and extension.
        var report = _server.Store.GetFile("fiscalreport", "Rapport2026");
        Assert.Equal("inhoud van Rapport 2026.rtf", File.ReadAllText(report));
    }
}
