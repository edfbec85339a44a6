/*
 * Drives the add-in through OfficeHost commands against the shared DocGenSession. Each test writes
 * a template, opens it and acts on it through ribbon clicks, then checks the printed output, the
 * recorded errors and the server's lock on the document. Opening a template with valid startup
 * info takes the lock and closing it releases it. Tests that edit the server's definition.json put
 * the original text back in a finally block, because every later test in the collection reads that
 * same file.
 */
using System.IO;
using Xunit;

[Collection("word")]
public class JobTests
{
    private readonly DocGenSession _session;

    public JobTests(DocGenSession session)
    {
        _session = session;
        // The session and its error list outlive each test, so errors left by an earlier test are
        // cleared before this one runs.
        _session.Errors.Handled.Clear();
    }

    [Fact]
    public void Opening_a_template_locks_it_and_shows_the_tab_with_the_definition_menus()
    {
        string path = _session.WriteTemplate("Open.docx", startupInfoInProperty: true);

        string output = _session.Run("open \"" + path + "\"", "props", "ribbon");

        Assert.Empty(_session.Errors.Handled);
        Assert.True(_session.IsLocked);
        Assert.Contains("[ribbon] tab profitDocGenTab now shown", output);
        // Offerteregels ends in > and is reached with a second name, as the later click on
        // Offerteregels Omschrijving shows.
        Assert.Contains("insertFieldMenu '&Insert field' [Naam relatie, Plaats, Offerteregels >]", output);
        Assert.Contains("insertSubDocumentMenu '&Insert sub document' [Offerteregels]", output);
        // The startup info is taken out of the document once read.
        Assert.Contains("Open.docx: 0 custom properties", output);

        output = _session.Run("close");
        Assert.False(_session.IsLocked);
        Assert.Contains("[ribbon] tab profitDocGenTab now hidden", output);
    }

    [Fact]
    public void A_template_of_an_environment_without_settings_is_left_alone()
    {
        string path = _session.WriteTemplate("Other.docx", environmentId: "OTHER");

        string output = _session.Run("open \"" + path + "\"", "ribbon");

        // With an unknown environment id no lock is taken, so the test closes directly instead of
        // through Close, which checks for a lock release.
        Assert.Equal("Environment [OTHER] not found in Profit. Please select another environment.", Assert.Single(_session.Errors.Handled).Message);
        Assert.Contains("tab profitDocGenTab (ASTO) (hidden)", output);
        Assert.False(_session.IsLocked);
        _session.Run("close");
    }

    [Fact]
    public void Insert_field_puts_the_field_with_its_data_at_the_cursor()
    {
        string path = _session.WriteTemplate("Field.docx");
        // select end puts the cursor at the end of the template text, which is where the inserted
        // element lands.
        _session.Run("open \"" + path + "\"", "select end");

        string output = _session.Run("click insertFieldMenu \"Naam relatie\"", "fields", "text");

        Assert.Empty(_session.Errors.Handled);
        Assert.Contains("[Word] undo step: Insert Field", output);
        // One insertion gives a MACROBUTTON field that shows the caption in guillemets, with an
        // ADDIN field nested in it that carries the encoded data.
        Assert.Contains(": MACROBUTTON AFASDCGNLMNT_FLD «Naam relatie»{ADDIN AFASDCGNLMNT_DT_FLD}", output);
        Assert.Contains(": ADDIN AFASDCGNLMNT_DT_FLD (data: ", output);
        Assert.Contains("Geachte heer,", output);
        Close();
    }

    [Fact]
    public void Insert_sub_document_puts_the_range_marks_around_a_placeholder_and_its_fields_go_inside()
    {
        string path = _session.WriteTemplate("Sub.docx");
        _session.Run("open \"" + path + "\"", "select end");

        string output = _session.Run("click insertSubDocumentMenu Offerteregels", "text");
        Assert.Empty(_session.Errors.Handled);
        Assert.Contains("[Word] undo step: Insert Sub Document", output);
        Assert.Contains("{MACROBUTTON AFASDCGNLMNT_RNG [Range:Start - Offerteregels]{ADDIN AFASDCGNLMNT_DT_RNG}}", output);
        Assert.Contains("Insert text and fields here.", output);
        Assert.Contains("{MACROBUTTON AFASDCGNLMNT_RNG [Range:End - Offerteregels]{ADDIN AFASDCGNLMNT_DT_RNG}}", output);

        // The character offset of the placeholder is read from Word, so the next select puts the
        // cursor between the range marks.
        int inside = _session.Word.ActiveDocument.Text.IndexOf("Insert text");
        // Inside the range, the field menu offers the range's own fields under its name, so
        // Omschrijving is picked as Offerteregels and then Omschrijving.
        output = _session.Run("select " + inside, "click insertFieldMenu Offerteregels Omschrijving", "fields");
        Assert.Empty(_session.Errors.Handled);
        Assert.Contains("«Omschrijving»", output);

        // A second time the range is there already.
        _session.Run("select end", "click insertSubDocumentMenu Offerteregels");
        // A second insertion of the same range is refused with one reported error, instead of
        // adding a second pair of marks.
        Assert.Contains("has already been inserted", Assert.Single(_session.Errors.Handled).Message);
        _session.Run("save");
        Close();
    }

    [Fact]
    public void Update_reads_the_definition_again_and_rebuilds_the_menus()
    {
        string definition = Path.Combine(_session.DataFolder, "definition.json");
        string original = File.ReadAllText(definition);
        string path = _session.WriteTemplate("Update.docx");
        _session.Run("open \"" + path + "\"");
        try
        {
            // The Replace relies on the exact JSON spacing around the description. If it matched
            // nothing, the menu would still read Plaats and the assertion would fail.
            File.WriteAllText(definition, original.Replace("\"Description\": \"Plaats\"", "\"Description\": \"Woonplaats\""));

            string output = _session.Run("click updateButton");

            Assert.Empty(_session.Errors.Handled);
            Assert.Contains("insertFieldMenu '&Insert field' [Naam relatie, Woonplaats, Offerteregels >]", output);
        }
        finally
        {
            File.WriteAllText(definition, original);
        }

        Close();
    }

    [Fact]
    public void Save_in_Profit_uploads_the_template_with_its_fields()
    {
        string path = _session.WriteTemplate("Save.docx");
        _session.Run("open \"" + path + "\"", "select end", "click insertFieldMenu Plaats");
        // Inserting the field leaves the document unsaved, so Saved turning true after saveButton
        // shows that the upload also marks it saved locally.
        Assert.False(_session.Word.ActiveDocument.Saved);

        string output = _session.Run("click saveButton");

        Assert.Empty(_session.Errors.Handled);
        Assert.True(_session.Word.ActiveDocument.Saved);
        Assert.Contains("[Word] saved a copy of Save.docx", output);
        // The server stores the upload as Offertebrief.docx in the document's data folder, not
        // under the local file name.
        string saved = Path.Combine(_session.DataFolder, "Offertebrief.docx");
        Assert.True(File.Exists(saved));
        Assert.False(File.Exists(path + ".adc_tmp"));
        var word = new Microsoft.Office.Interop.Word.Application();
        var document = word.Documents.Open(saved);
        // There are two fields because the single Plaats insertion writes a MACROBUTTON and the
        // ADDIN data field nested in it.
        Assert.Equal(2, document.Fields.Count);
        document.Close();
        Close();
    }

    [Fact]
    public void Preview_opens_the_document_filled_by_the_server()
    {
        string path = _session.WriteTemplate("Preview.docx");
        _session.Run("open \"" + path + "\"", "select end", "click insertFieldMenu \"Naam relatie\"");

        string output = _session.Run("click previewButton", "text", "documents");

        Assert.Empty(_session.Errors.Handled);
        Assert.Contains("Preview - Preview.docx", output);
        Assert.Contains("[Word]   Bakker Bouw BV", output);
        // The preview has no startup info: the add-in leaves it alone.
        Assert.Contains("[ribbon] tab profitDocGenTab now hidden", output);
        // The preview window is closed first. The template is then activated again, saved and
        // closed with the lock check.
        _session.Run("close", "activate Preview.docx", "save");
        Close();
    }

    [Fact]
    public void A_sub_document_of_the_root_cannot_go_inside_another_range()
    {
        string definition = Path.Combine(_session.DataFolder, "definition.json");
        string original = File.ReadAllText(definition);
        // The Replace adds a Notities range as the first child of the root. It matches only if the
        // file uses LF line breaks and six spaces of indentation; otherwise the file stays
        // unchanged and the test fails on the message.
        File.WriteAllText(definition, original.Replace("\"ChildRanges\": [\n      {", "\"ChildRanges\": [\n      { \"Description\": \"Notities\", \"DataSource\": { \"Description\": \"Notities\", \"View\": { \"SystemId\": \"DG\", \"ViewId\": \"NOTITIES\", \"Fields\": [] } } },\n      {"));
        try
        {
            string path = _session.WriteTemplate("Root.docx");
            _session.Run("open \"" + path + "\"", "select end", "click insertSubDocumentMenu Offerteregels");
            int inside = _session.Word.ActiveDocument.Text.IndexOf("Insert text");

            // Notities belongs to the root, so inserting it with the cursor inside the
            // Offerteregels range gives the error below.
            _session.Run("select " + inside, "click insertSubDocumentMenu Notities");

            Assert.Equal("Cannot insert [Notities] as an element of the root range.", Assert.Single(_session.Errors.Handled).Message);
        }
        finally
        {
            File.WriteAllText(definition, original);
        }

        _session.Run("save");
        Close();
    }

    [Fact]
    public void A_Word_task_shows_the_wait_cursor_until_it_ends()
    {
        // Creating the WordTask switches Word to the wait cursor, and disposing it at the end of
        // the using block switches the cursor back.
        using (new Jalrator.Profit.Office.DocGen.WordTask())
        {
            Assert.Equal(Microsoft.Office.Interop.Word.WdCursorType.wdCursorWait, _session.Word.System.Cursor);
        }

        Assert.Equal(Microsoft.Office.Interop.Word.WdCursorType.wdCursorNormal, _session.Word.System.Cursor);
    }

    /// <summary>
    /// Closes the active document and checks that the session's lock on it was released.
    /// </summary>
    private void Close()
    {
        _session.Run("close");
        Assert.False(_session.IsLocked);
    }
}
