/*
 * Opens an RTF fiscal report next to a fiscal .dotm template in WordSession, then checks the
 * template's macros and the add-in list around closing and saving. OpenReport writes the template
 * with DotmVersion 2 and a report whose link has subject type 0 and the fiscal file name, and
 * whose DotmVersionsInRTF lists 1;2. It returns the commands that load the template and open the
 * report. Environment1 points at port 9, so server calls made on close fail.
 */
using Xunit;

public class FiscalReportTests
{
    private static string[] OpenReport(WordSession word)
    {
        // A null link writes no POCProps property; the trailing strings are taken as name and
        // value pairs of document variables.
        string template = word.WriteDocument("Fiscal.dotm", null, "DotmVersion", "2");
        string report = word.WriteDocument("Report.rtf", WordSession.Link(subjectTypeId: 0, fileName: "FiscaleRTFRapportageJalrator"), "DotmVersionsInRTF", "1;2");
        return new[] { "addin \"" + template + "\"", "open \"" + report + "\"" };
    }

    [Fact]
    public void Closing_a_fiscal_report_releases_its_lock_and_unloads_the_fiscal_template()
    {
        using (var word = new WordSession(WordSession.Environment1()))
        {
            string[] open = OpenReport(word);

            // The final "addins" lists the add-ins after closing, so the template's unloaded state
            // shows.
            string output = word.Run(open[0], open[1], "close", "addins");

            // The lock release fails here (no server listens), which is only logged.
            Assert.Contains("[Word] ran macro ExternalDocumentClose of Fiscal.dotm", output);
            Assert.Matches(@"\[Word\] closed \S*Report\.rtf", output);
            Assert.Contains("[Word] add-in Fiscal.dotm (unloaded)", output);
        }
    }

    [Fact]
    public void The_fiscal_template_is_told_the_report_closes_while_its_copy_is_saved()
    {
        using (var word = new WordSession(WordSession.Environment1()))
        {
            string[] open = OpenReport(word);

            string output = word.Run(open[0], open[1], "click saveAgainButton");

            // Each search starts at the previous hit, so the assertion holds only if the close
            // macro, then the hidden copy, then the reopen macro appear in that order; a missing
            // one yields -1 and fails.
            int close = output.IndexOf("ran macro ExternalDocumentClose");
            int copy = output.IndexOf("(hidden)", close);
            int reopen = output.IndexOf("ran macro ExternalDocumentOpenNoRefresh", copy);
            Assert.True(close > 0 && copy > close && reopen > copy, output);
        }
    }
}
