/*
 * Each test gets a new template, opened in the shared session with the cursor at its end. It
 * inserts elements through ParsedField and the DocModel types, then runs DocumentValidator on the
 * add-in's definition and the Word document. The validator gathers the problems it finds into one
 * reported error, which is why the failing cases expect a single handled exception whose message
 * holds several lines.
 */
using System;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// The field codec and the validator's error paths, on a template opened in the add-in.
/// </summary>
[Collection("word")]
public class ValidationTests : IDisposable
{
    private readonly DocGenSession _session;
    private readonly ManagedDocument _document;

    public ValidationTests(DocGenSession session)
    {
        _session = session;
        // A Guid in the name keeps the templates of different tests apart in the shared session
        // folder.
        _session.Run("open \"" + _session.WriteTemplate("Validate" + Guid.NewGuid().ToString("N") + ".docx") + "\"", "select end");
        // The list is cleared after opening, so anything reported while opening does not count
        // against the test.
        _session.Errors.Handled.Clear();
        _document = Globals.ThisAddIn.ManagedWordApp.ActiveManagedDocument;
    }

    public void Dispose()
    {
        // Marking the document saved means the close below does not run into the test's unsaved
        // edits.
        _session.Word.ActiveDocument.Saved = true;
        _session.Run("close");
    }

    [Fact]
    public void Field_data_survives_the_round_trip_through_the_nested_data_field()
    {
        string data = new DocModelField("RELATIE", "Naam", "Naam relatie").GetData();
        new ParsedField(DocElementType.Field, "Naam relatie", data).Insert(_document);

        // Word's field collection is 1-based, so Fields[1] is the outer MACROBUTTON that holds the
        // nested data field. The wrapper is disposed at the end of the using block.
        using (var field = _session.Word.ActiveDocument.Fields[1].WrapReference())
        {
            Assert.Equal(FieldParsingResult.Success, ParsedField.TryParse(field, out var parsed));
            // The NUL that ends the data is dropped on the way back.
            Assert.Equal(data.TrimEnd('\0'), parsed.Data);
            Assert.Equal("Naam relatie", parsed.Text);
        }
    }

    [Fact]
    public void An_ordinary_Word_field_is_no_element_and_validates()
    {
        Word.Document document = _session.Word.ActiveDocument;
        document.Fields.Add(document.Range(0, 0), Word.WdFieldType.wdFieldEmpty, "PAGE");

        // An ordinary PAGE field has none of the add-in's field codes, so the validator passes
        // over it without a complaint.
        Assert.True(DocumentValidator.Validate(_document.Definition, _document.NativeDocument));
        Assert.Empty(_session.Errors.Handled);
    }

    [Fact]
    public void A_range_that_begins_without_an_end_and_a_field_outside_its_range_are_reported()
    {
        new DocModelField("REGELS", "Bedrag", "Bedrag").Insert(_document);
        // A field of the REGELS data plus an Offerteregels range start with no matching end give
        // two problems in one report.
        new DocModelRange("REGELS", true, DocModelRange.RangeStartPrefix + "Offerteregels").Insert(_document);

        Assert.False(DocumentValidator.Validate(_document.Definition, _document.NativeDocument));

        string report = Assert.Single(_session.Errors.Handled).Message;
        Assert.Contains("The field [Bedrag] is not inside the scope of the [Offerteregels] range.", report);
        Assert.Contains("The range [Offerteregels] begins but does not end.", report);
    }

    [Fact]
    public void A_range_end_without_its_begin_is_reported()
    {
        new DocModelRange("REGELS", false, DocModelRange.RangeEndPrefix + "Offerteregels").Insert(_document);

        Assert.False(DocumentValidator.Validate(_document.Definition, _document.NativeDocument));

        Assert.Equal("The range [Offerteregels] ends but does not begin.", Assert.Single(_session.Errors.Handled).Message);
    }

    [Fact]
    public void Fields_of_unknown_data_and_without_data_are_marked_in_the_document()
    {
        new DocModelField("RELATIE", "Telefoon", "Telefoon").Insert(_document);
        // The data string here cannot be parsed, so the validator reports this element as corrupt.
        new ParsedField(DocElementType.Field, "Kapot", "D1@I").Insert(_document);

        Assert.False(DocumentValidator.Validate(_document.Definition, _document.NativeDocument));

        string report = Assert.Single(_session.Errors.Handled).Message;
        Assert.Contains("The field [Telefoon] does not exist in data source [Offerte] in the model.", report);
        Assert.Contains("The [Kapot] element is corrupt.", report);
        Word.Document document = _session.Word.ActiveDocument;
        // The unknown field is rewritten in place: its code becomes a MACROBUTTON marked removed,
        // with a red highlight and yellow text.
        Assert.Equal("MACROBUTTON OK Telefoon  (removed)", document.Fields[1].Code.Text);
        Assert.Equal(Word.WdColorIndex.wdRed, document.Fields[1].Code.HighlightColorIndex);
        Assert.Equal(Word.WdColorIndex.wdYellow, document.Fields[1].Code.Font.ColorIndex);
    }
}
