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

            Assert.Contains("SendToProfit 'Save new in Profit' image 32x32 #00A000\n", output.Replace("\r", string.Empty));
            Assert.Contains("toggleSaveAfterSend 'Opslaan na verzenden' image 32x32 #808080 not pressed\n", output.Replace("\r", string.Empty));
            Assert.Contains("dropDownEnvironment 'Omgeving' [*Alpha*, Beta]\n", output.Replace("\r", string.Empty));
            Assert.Contains("SendToProfitNoEnvironment 'Geen Profit-omgeving' image 32x32 #808080 hidden disabled", output);
        }

        [Fact]
        public void WithoutEnvironmentsOnlyTheNoEnvironmentButtonShows()
        {
            var outlook = new OutlookSession(Env("NoSite", string.Empty));
            string output = outlook.Run("ribbon", "click SendToProfit");

            Assert.Contains("SendToProfit 'Save new in Profit' image 32x32 #00A000 hidden", output);
            Assert.Contains("toggleSaveAfterSend 'Opslaan na verzenden' image 32x32 #808080 not pressed hidden", output);
            Assert.Contains("dropDownEnvironment 'Omgeving' [] hidden", output);
            Assert.Contains("SendToProfit is not shown or not enabled", output);
        }

        [Fact]
        public void ChoosingAnEnvironmentInTheDropdownIsKeptInTheSettings()
        {
            var outlook = new OutlookSession(Env("Alpha"), Env("Beta"));
            string output = outlook.Run("click dropDownEnvironment Beta");

            Assert.Contains("dropDownEnvironment now 'Omgeving' [Alpha, *Beta*]", output);
            Assert.Contains("<ChosenEnvironment>Beta</ChosenEnvironment>", File.ReadAllText(Path.Combine(outlook.SettingsFolder, "PCCSettings.xml")));
        }

        [Fact]
        public void ToggleMarksTheSelectedMailAndClearsTheMarkAgain()
        {
            var outlook = new OutlookSession(Env("Alpha"));
            outlook.Run("mail subject=Draft to=\"Ann <ann@example.org>\"", "select 1");

            string on = outlook.Run("click toggleSaveAfterSend", "show 1");
            string off = outlook.Run("click toggleSaveAfterSend", "show 1");

            Assert.Contains("toggleSaveAfterSend now 'Opslaan na verzenden' image 32x32 #00A000 pressed", on);
            Assert.Contains("user property PCCUserProperty = save", on);
            Assert.Contains("toggleSaveAfterSend now 'Opslaan na verzenden' image 32x32 #808080 not pressed", off);
            Assert.DoesNotContain("user property", off);
        }
    }
}
