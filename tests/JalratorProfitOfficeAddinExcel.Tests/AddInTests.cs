/*
 * Drives Excel in OfficeHost through scripted commands and checks the add-in's ribbon output. It
 * checks which groups show for a linked versus a new workbook, and that the add-in disposes its
 * ribbon inside an embedding document.
 */
using System;
using System.Linq;
using Xunit;

public class AddInTests
{
    [Fact]
    public void RibbonShowsSaveForANewWorkbookAndUpdateForALinkedOne()
    {
        using (var excel = new OfficeHostRun(OfficeHostRun.Environment("ENV1", "http://127.0.0.1:9/")))
        {
            string linked = excel.LinkedWorkbook("ENV1", 42, 0, "FILE-1", "doc-token");

            string[] output = excel.Run("open " + linked, "new", "activate Offerte.xlsx").Split('\n');

            // Opening the linked workbook shows update; a new workbook shows save and hides
            // update; activating Offerte.xlsx again hides save and shows update.
            Assert.Equal(new[] { "[ribbon] group updateGroup now shown", "[ribbon] group saveOneGroup now shown", "[ribbon] group updateGroup now hidden", "[ribbon] group saveOneGroup now hidden", "[ribbon] group updateGroup now shown" },
                output.Where(l => l.StartsWith("[ribbon] group")).Select(l => l.TrimEnd()));
        }
    }

    [Fact]
    public void AddInStandsDownInsideAnEmbeddingDocument()
    {
        using (var excel = new OfficeHostRun(OfficeHostRun.Environment("ENV1", "http://127.0.0.1:9/")))
        {
            string output = excel.Run("embed Document1", "new", "click saveOneButton");

            // With the ribbon disposed, no group is shown and the click finds no saveOneButton
            // control.
            Assert.Contains("MainRibbon of JalratorProfitOfficeAddinExcel disposed by the add-in", output);
            Assert.DoesNotContain("now shown", output);
            Assert.Contains("[ribbon] no control saveOneButton", output);
        }
    }
}
