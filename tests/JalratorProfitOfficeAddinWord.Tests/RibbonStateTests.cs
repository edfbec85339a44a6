using Xunit;

public class RibbonStateTests
{
    [Fact]
    public void A_new_document_offers_save_and_a_linked_one_update()
    {
        using (var word = new WordSession(WordSession.Environment1()))
        {
            string linked = word.WriteDocument("Offer.docx", WordSession.Link());

            string output = word.Run("new");
            Assert.Contains("[ribbon] group saveOneGroup now shown", output);

            output = word.Run("open \"" + linked + "\"", "props");
            Assert.Contains("[ribbon] group updateGroup now shown", output);
            Assert.Contains("[ribbon] group saveOneGroup now hidden", output);
            // The link is taken out of the document once read.
            Assert.Contains("Offer.docx: 0 custom properties", output);

            output = word.Run("activate Document1");
            Assert.Contains("[ribbon] group saveOneGroup now shown", output);
        }
    }
}
