using System.IO;
using Xunit;
using static JalratorProfitOfficeAddinOutlook.Tests.OutlookSession;

namespace JalratorProfitOfficeAddinOutlook.Tests
{
    public class RibbonTests
    {
        [Fact]
        public void RibbonShowsSaveToggleAndEnvironmentListWithSeveralEnvironments()
        {
            var outlook = new OutlookSession(Env("Alpha"), Env("Beta"), Env("NoSite", string.Empty));
            string output = outlook.Run("ribbon");

            Assert.EndsWith("image 32x32 #00A000", Shown(output, "SendToProfit"));
            Assert.Equal("'Opslaan na verzenden' image 32x32 #808080 not pressed", Shown(output, "toggleSaveAfterSend"));
            Assert.Equal("'Omgeving' [*Alpha*, Beta]", Shown(output, "dropDownEnvironment"));
            Assert.EndsWith("hidden disabled", Shown(output, "SendToProfitNoEnvironment"));
        }

        [Fact]
        public void WithoutEnvironmentsOnlyTheNoEnvironmentButtonShows()
        {
            var outlook = new OutlookSession(Env("NoSite", string.Empty));
            string output = outlook.Run("ribbon");

            Assert.EndsWith(" hidden", Shown(output, "SendToProfit"));
            Assert.EndsWith(" hidden", Shown(output, "toggleSaveAfterSend"));
            Assert.Equal("'Omgeving' [] hidden", Shown(output, "dropDownEnvironment"));
            Assert.EndsWith("image 32x32 #808080 disabled", Shown(output, "SendToProfitNoEnvironment"));
            Assert.Contains("SendToProfit is not shown or not enabled", outlook.Run("click SendToProfit"));
        }

        [Fact]
        public void ChoosingAnEnvironmentInTheDropdownIsKeptInTheSettings()
        {
            var outlook = new OutlookSession(Env("Alpha"), Env("Beta"));
            string output = outlook.Run("click dropDownEnvironment Beta");

            Assert.Equal("'Omgeving' [Alpha, *Beta*]", Shown(output, "dropDownEnvironment"));
            Assert.Contains("<ChosenEnvironment>Beta</ChosenEnvironment>", File.ReadAllText(Path.Combine(outlook.SettingsFolder, "PCCSettings.xml")));
        }

        [Fact]
        public void ToggleMarksTheSelectedMailAndClearsTheMarkAgain()
        {
            var outlook = new OutlookSession(Env("Alpha"));
            outlook.Run("mail subject=Draft to=\"Ann <ann@example.org>\"", "select 1");

            string on = outlook.Run("click toggleSaveAfterSend", "show 1");
            string off = outlook.Run("click toggleSaveAfterSend", "show 1");

            Assert.Equal("'Opslaan na verzenden' image 32x32 #00A000 pressed", Shown(on, "toggleSaveAfterSend"));
            Assert.Contains("user property PCCUserProperty = save", on);
            Assert.Equal("'Opslaan na verzenden' image 32x32 #808080 not pressed", Shown(off, "toggleSaveAfterSend"));
            Assert.DoesNotContain("user property", off);
        }
    }
}
