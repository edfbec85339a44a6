using System.IO;
using System.IO.Packaging;
using System.Linq;
using Xunit;

/// <summary>
/// Save in Profit from Excel in OfficeHost, against the Profit server stand-in.
/// </summary>
public class SaveTests
{
    /// <summary>
    /// The attachment id written into the linked workbook before the update.
    /// </summary>
    private const string OldAttachment = "5A1E0F0C2B9D4E7A8C3F6B1D2E4A7C90";

    [Fact]
    public void SaveNewUploadsTheWorkbookAndOpensItsSavefilePage()
    {
        using (var server = new ProfitServerRun())
        using (var excel = new OfficeHostRun(OfficeHostRun.Environment(ProfitServerRun.EnvironmentId, server.Server.Store.BaseUrl, ProfitServerRun.UserToken)))
        {
            excel.Run("new", "click saveOneButton", "wait");

            // Single requires exactly one upload holding Book1.xlsx, the name of the new workbook.
            string fileId = server.UploadsOf("Book1.xlsx").Single();
            // The empty using body only opens the upload, so Package.Open throwing would mean the
            // upload is not a valid package.
            using (Package.Open(server.Server.Store.GetUpload(fileId), FileMode.Open, FileAccess.Read))
            {
            }

            // The page URL carries the upload id as fileiddata.
            Assert.True(excel.OpenedPage(server.Server.Store.InsiteUrl + "savefile?fileiddata=" + fileId));
        }
    }

    [Fact]
    public void SaveNewToTheEnvironmentChosenInTheMenu()
    {
        using (var first = new ProfitServerRun())
        using (var second = new ProfitServerRun())
        using (var excel = new OfficeHostRun(
            OfficeHostRun.Environment(ProfitServerRun.EnvironmentId, first.Server.Store.BaseUrl, ProfitServerRun.UserToken),
            OfficeHostRun.Environment("JLR99999ZZ", second.Server.Store.BaseUrl, ProfitServerRun.UserToken)))
        {
            // saveMoreButton names the second environment, so only the second server may receive
            // the upload.
            string output = excel.Run("new", "click saveMoreButton JLR99999ZZ", "wait");

            Assert.Contains("[ribbon] group saveMoreGroup now shown", output);
            Assert.Single(second.UploadsOf("Book1.xlsx"));
            Assert.Empty(first.UploadsOf("Book1.xlsx"));
        }
    }

    [Fact]
    public void UpdateGivesTheLinkedSubjectTheSavedWorkbookAsItsAttachment()
    {
        using (var server = new ProfitServerRun())
        using (var excel = new OfficeHostRun(OfficeHostRun.Environment(ProfitServerRun.EnvironmentId, server.Server.Store.BaseUrl, ProfitServerRun.UserToken)))
        {
            string linked = excel.LinkedWorkbook(ProfitServerRun.EnvironmentId, 1, 0, OldAttachment, ProfitServerRun.DocumentToken);

            excel.Run("open " + linked, "click saveAgainButton", "wait");

            string fileId = server.UploadsOf("Offerte.xlsx").Single();
            // The subject's attachments hold only the new upload, so OldAttachment is no longer
            // among them.
            Assert.Equal(new[] { fileId }, server.Server.Store.GetSubject(1)["Attachments"].Select(a => (string)a));
        }
    }
}
