/*
 * Runs the add-in's Word jobs against a ProfitServerFixture shared by every test in the class, so
 * uploads from earlier tests stay in its data folder. Each test therefore uses its own file name
 * and asserts on uploads of just that name. Linked writes a document whose POCProps link names the
 * fixture's environment, with the given subject type and PDF setting. WordSession.Run appends a
 * wait, so the jobs have ended before the asserts read the server.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

/// <summary>
/// The add-in's jobs in the stand-in Word, saving to the Profit server stand-in.
/// </summary>
public class ServerJobsTests : IClassFixture<ProfitServerFixture>
{
    private readonly ProfitServerFixture _server;

    public ServerJobsTests(ProfitServerFixture server)
    {
        _server = server;
    }

    /// <summary>
    /// The environment id must be the fixture's, since the sessions are given only the fixture's
    /// environment.
    /// </summary>
    private string Linked(WordSession word, string name, long subjectTypeId, long saveAsPdf = 0)
    {
        return word.WriteDocument(name, WordSession.Link(subjectTypeId, saveAsPdf: saveAsPdf, environmentId: _server.Store.EnvironmentId));
    }

    [Fact]
    public void Save_new_uploads_the_document_in_its_own_format_and_opens_its_page()
    {
        using (var word = new WordSession(_server.Environment))
        {
            // A new document is named Document1 by the host, so it is uploaded as Document1.docx,
            // in its own format.
            word.Run("new", "type Offerte voor Jansen", "click saveOneButton");

            Assert.Equal("Offerte voor Jansen", WordSession.TextOf(_server.Uploads("Document1.docx").Single()));
            // The InSite page to file the upload is opened (xdg-open fetches it into its log).
            Assert.Contains("savefile", word.OpenedUrls);
            // The fetched InSite page names the uploaded file, which shows the opened url refers
            // to this upload.
            Assert.Contains("<span id=\"filename\">Document1.docx</span>", word.OpenedUrls);
        }
    }

    [Fact]
    public void Update_in_profit_sends_a_linked_document_as_pdf_where_its_settings_ask()
    {
        using (var word = new WordSession(_server.Environment))
        {
            // With saveAsPdf 1 the upload is named Notitie.pdf instead of Notitie.docx, and its
            // bytes start with the PDF header.
            string path = Linked(word, "Notitie.docx", -3, saveAsPdf: 1);
            word.Run("open \"" + path + "\"", "click saveAgainButton");

            string upload = _server.Uploads("Notitie.pdf").Single();
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(upload)));
            // The upload folder's name is the file id that the saved subject is expected to
            // mention.
            string fileId = Path.GetFileName(Path.GetDirectoryName(upload));
            // Subjects 1 to 9 are tried; TryGetSubject yields null for any id that fails, so the
            // assertion holds if any subject's text contains the file id.
            Assert.Contains(Enumerable.Range(1, 9).Select(TryGetSubject), s => s != null && s.Contains(fileId));
        }
    }

    private string TryGetSubject(int id)
    {
        // Any exception becomes null, so a missing subject does not end the scan early.
        try { return _server.Store.GetSubject(id)?.ToString(); } catch (System.Exception) { return null; }
    }

    [Fact]
    public void A_read_only_linked_document_is_sent_from_a_copy_and_its_file_is_left_alone()
    {
        using (var word = new WordSession(_server.Environment))
        {
            string path = Linked(word, "Contract.docx", -3);
            byte[] before = File.ReadAllBytes(path);
            // Opened read-only, the document is uploaded with its unchanged text, and its file
            // keeps the exact bytes read before.
            word.Run("open \"" + path + "\" readonly", "click saveAgainButton");

            Assert.Equal("Text of Contract.docx", WordSession.TextOf(_server.Uploads("Contract.docx").Single()));
            Assert.Equal(before, File.ReadAllBytes(path));
        }
    }

    [Fact]
    public void A_manual_save_of_a_linked_document_updates_it_in_profit()
    {
        using (var word = new WordSession(_server.Environment))
        {
            string path = Linked(word, "Aangifte.docx", 1);
            // A manual save uploads the edited document together with a subject.pccxml.
            word.Run("open \"" + path + "\"", "type tweede versie", "save");

            Assert.Contains("tweede versie", WordSession.TextOf(_server.Uploads("Aangifte.docx").Single()));
            Assert.NotEmpty(_server.Uploads("subject.pccxml"));
        }
    }

    [Fact]
    public void An_autosave_does_not_update_in_profit()
    {
        using (var word = new WordSession(_server.Environment))
        {
            string path = Linked(word, "Concept.docx", 1);
            // An autosave must leave the server without any upload of this name.
            word.Run("open \"" + path + "\"", "type concept", "autosave");

            Assert.Empty(_server.Uploads("Concept.docx"));
        }
    }

    [Fact]
    public void A_fiscal_report_is_saved_as_the_report_in_profit_and_closing_it_releases_its_lock()
    {
        using (var word = new WordSession(_server.Environment))
        {
            string report = word.WriteDocument("Jaarrapport.rtf", WordSession.Link(0, "FiscaleRTFRapportageJalrator", environmentId: _server.Store.EnvironmentId));
            // The lock is taken beforehand under the same user the link names, so the final check
            // shows that closing released it.
            Assert.True(_server.Store.TryLock("fiscalreport:Jaarrapport", "jan"));
            // The wait separates the save from the close.
            word.Run("open \"" + report + "\"", "click saveAgainButton", "wait", "close");

            // The report is stored under the fiscalreport key named after the document file
            // without its extension, not after the link's file name.
            Assert.Equal("Text of Jaarrapport.rtf", WordSession.TextOf(_server.Store.GetFile("fiscalreport", "Jaarrapport")));
            Assert.False(_server.Store.HasLock("fiscalreport:Jaarrapport", "jan"));
        }
    }
}
