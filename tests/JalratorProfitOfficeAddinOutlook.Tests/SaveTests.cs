/*
 * Saves mails to Profit from Outlook against a ProfitServerRun, then checks the result on both
 * sides. On the server, the test reads what arrived in its data folder: the message as a .msg,
 * each attachment, and a .pccxml summary tying them together. On the Outlook side, it checks the
 * page the add-in asked to open and the category put on the mail. Each test disposes its server
 * through using, so every test starts from a fresh data folder.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static JalratorProfitOfficeAddinOutlook.Tests.OutlookSession;

namespace JalratorProfitOfficeAddinOutlook.Tests
{
    /// <summary>
    /// Saving mails in Profit from Outlook in OfficeHost, against the Profit server stand-in.
    /// </summary>
    public class SaveTests
    {
        [Fact]
        public void SaveSelectedMailUploadsMessageAttachmentAndSummaryAndOpensTheSaveemailPage()
        {
            using (var server = new ProfitServerRun())
            {
                // Env(server) gives the server's web, InSite and REST urls and the user token,
                // with no proxy.
                var outlook = new OutlookSession(Env(server));
                // The attachment is written into the session's own folder so the mail command can
                // attach it by path.
                string attachment = Path.Combine(outlook.Folder, "Prijslijst.txt");
                File.WriteAllText(attachment, "prijzen");

                string output = outlook.Run("mail from=\"Ann <ann@example.org>\" subject=\"Offerte 12\" body=Hallo cc=\"Bob <bob@example.org>\" attach=" + attachment, "select 1", "click SendToProfit", "show 1");

                // Single asserts exactly one upload of each file; the ids it returns are compared
                // with the summary below.
                string message = server.UploadsOf("Offerte 12.msg").Single();
                string attachmentId = server.UploadsOf("Prijslijst.txt").Single();
                // The summary is found by searching every upload folder for *.pccxml, and Single
                // requires there to be just one.
                string summary = Directory.GetFiles(Path.Combine(server.DataFolder, "files", "upload"), "*.pccxml", SearchOption.AllDirectories).Single();
                XElement mail = XDocument.Load(summary).Root;
                Assert.Equal("Hallo", (string)mail.Element("Body"));
                Assert.Equal(message, (string)mail.Element("Msg"));
                // The parts list holds the mail itself first, as "E-mail", and then the attachment
                // by its upload id; the recipients follow in from and cc order.
                Assert.Equal(new[] { "E-mail", attachmentId }, mail.Elements("Part").Select(p => (string)p.Attribute("Path")));
                Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, mail.Elements("Recipient").Select(r => (string)r.Attribute("Email")));
                // The fileiddata value is the name of the upload folder holding the summary; the
                // opener records each open-url request in OpenedLog.
                Assert.Contains("open-url " + server.Server.Store.InsiteUrl + "saveemail?fileiddata=" + Path.GetFileName(Path.GetDirectoryName(summary)), File.ReadAllText(outlook.OpenedLog));
                Assert.Contains("categories: Vastgelegd in Profit", After(output, "show 1"));
            }
        }

        [Fact]
        public void ToggledMailIsSavedOnceSentAndLosesItsMark()
        {
            using (var server = new ProfitServerRun())
            {
                // Item 2 is the sent copy, which the asserts below find in Sent Items.
                string output = new OutlookSession(Env(server)).Run(
                    "mail subject=Antwoord body=Akkoord to=\"Ann <ann@example.org>\"", "open 1", "click toggleSaveAfterSend", "send", "show 2");

                Assert.Single(server.UploadsOf("Antwoord.msg"));
                string shown = After(output, "show 2");
                Assert.Contains("Sent Items", shown);
                Assert.Contains("categories: Vastgelegd in Profit", shown);
                // The PCCUserProperty mark set by the toggle is gone from the sent mail once it is
                // saved.
                Assert.DoesNotContain("PCCUserProperty", shown);
            }
        }
    }
}
