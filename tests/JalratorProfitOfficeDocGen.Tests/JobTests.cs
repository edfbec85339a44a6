using System.IO;
using Xunit;

[Collection("word")]
public class JobTests
{
    private readonly DocGenSession _session;

    public JobTests(DocGenSession session)
    {
        _session = session;
        _session.Errors.Handled.Clear();
    }

    [Fact]
    public void Opening_a_template_locks_it_and_shows_the_tab_with_the_definition_menus()
    {
        string path = _session.WriteTemplate("Open.docx", startupInfoInProperty: true);

        string output = _session.Run("open \"" + path + "\"", "props");

        Assert.Empty(_session.Errors.Handled);
        Assert.True(_session.IsLocked);
        Assert.Contains("[ribbon] tab profitDocGenTab now shown", output);
        Assert.Contains("insertFieldMenu '&Insert field' [Naam relatie, Plaats, Offerteregels >]", output);
        Assert.Contains("insertSubDocumentMenu '&Insert sub document' [Offerteregels]", output);
        // The startup info is taken out of the document once read.
        Assert.Contains("Open.docx: 0 custom properties", output);

        output = _session.Run("close");
        Assert.False(_session.IsLocked);
        Assert.Contains("[ribbon] tab profitDocGenTab now hidden", output);
    }
}
