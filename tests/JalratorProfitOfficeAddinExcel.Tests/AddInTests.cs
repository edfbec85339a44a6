using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AddInTests
{
    [Fact]
    public void RibbonShowsSaveForANewWorkbookAndUpdateForALinkedOne()
    {
        using (ExcelSession excel = ExcelSession.Start(("ENV1", "http://127.0.0.1:9")))
        {
            string linked = excel.LinkedWorkbook("ENV1", 42, 0, "FILE-1");

            Assert.Contains("[ribbon] group updateGroup now shown", excel.Run("open " + linked));
            string output = excel.Run("new");
            Assert.Contains("[ribbon] group saveOneGroup now shown", output);
            Assert.Contains("[ribbon] group updateGroup now hidden", output);
            Assert.Contains("[ribbon] group updateGroup now shown", excel.Run("activate Offerte.xlsx"));
        }
    }

    [Fact]
    public void AddInStandsDownInsideAnEmbeddingDocument()
    {
        using (ExcelSession excel = ExcelSession.Start(("ENV1", "http://127.0.0.1:9")))
        {
            Assert.Contains("MainRibbon of JalratorProfitOfficeAddinExcel disposed by the add-in", excel.Run("embed Document1"));

            string output = excel.Run("new", "click saveOneButton");
            Assert.DoesNotContain("now shown", output);
            Assert.Contains("[ribbon] no control saveOneButton", output);
        }
    }
}
