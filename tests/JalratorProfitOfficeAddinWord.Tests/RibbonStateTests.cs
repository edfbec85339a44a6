/*
 * Opens a new document and a linked one in one session, printing the ribbon after each step.
 * Splitting on "> ribbon" puts the output of the first, second and third ribbon commands at
 * indexes 1 to 3.
 */
using Xunit;

public class RibbonStateTests
{
    [Fact]
    public void A_new_document_offers_save_and_a_linked_one_update()
    {
        using (var word = new WordSession(WordSession.Environment1()))
        {
            string linked = word.WriteDocument("Offer.docx", WordSession.Link());

            string output = word.Run("new", "ribbon", "open \"" + linked + "\"", "props", "ribbon", "activate Document1", "ribbon");

            string[] ribbons = output.Split(new[] { "> ribbon" }, System.StringSplitOptions.None);
            // Carriage returns are removed so the "\n" after the group name matches whatever line
            // ending the host prints.
            Assert.Contains("group saveOneGroup\n", ribbons[1].Replace("\r", ""));
            Assert.Contains("group updateGroup (hidden)", ribbons[1]);
            Assert.Contains("group updateGroup\n", ribbons[2].Replace("\r", ""));
            Assert.Contains("group saveOneGroup (hidden)", ribbons[2]);
            // The link is taken out of the document once read.
            Assert.Contains("Offer.docx: 0 custom properties", ribbons[1]);
            Assert.Contains("group saveOneGroup\n", ribbons[3].Replace("\r", ""));
        }
    }
}
