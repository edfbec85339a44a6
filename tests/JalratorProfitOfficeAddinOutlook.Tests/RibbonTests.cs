/*
 * Drives Outlook through OutlookSession with typed commands and checks the ribbon state that each
 * control last printed. Shown reads that state, and After narrows the output to one command's
 * share first where later commands could print more ribbon lines. Env points an environment at
 * port 9 by default. In the first test, an environment given an empty site is missing from the
 * dropdown. In the second, with no other environment, only the no-environment button is visible.
 */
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
            // The star in the dropdown text marks the chosen entry; with nothing chosen yet it
            // sits on Alpha, the first environment passed in, and the third test shows it moving
            // to Beta once Beta is clicked.
            string output = new OutlookSession(Env("Alpha"), Env("Beta"), Env("NoSite", string.Empty)).Run("ribbon");

            // Shown takes the last "[ribbon]" line for the control and drops its name and any
            // leading "now ", so these asserts see the final state after all changes.
            Assert.EndsWith("image 32x32 #00A000", Shown(output, "SendToProfit"));
            Assert.Equal("'Opslaan na verzenden' image 32x32 #808080 not pressed", Shown(output, "toggleSaveAfterSend"));
            Assert.Equal("'Omgeving' [*Alpha*, Beta]", Shown(output, "dropDownEnvironment"));
            Assert.EndsWith("hidden disabled", Shown(output, "SendToProfitNoEnvironment"));
        }

        [Fact]
        public void WithoutEnvironmentsOnlyTheNoEnvironmentButtonShows()
        {
            string output = new OutlookSession(Env("NoSite", string.Empty)).Run("ribbon", "click SendToProfit");

            // After cuts from the "> ribbon" echo up to the next "> " prompt, so the state checked
            // here is the one printed before the click.
            string ribbon = After(output, "ribbon");
            Assert.EndsWith(" hidden", Shown(ribbon, "SendToProfit"));
            Assert.EndsWith(" hidden", Shown(ribbon, "toggleSaveAfterSend"));
            Assert.Equal("'Omgeving' [] hidden", Shown(ribbon, "dropDownEnvironment"));
            Assert.EndsWith("image 32x32 #808080 disabled", Shown(ribbon, "SendToProfitNoEnvironment"));
            // The click on a hidden button is refused by the host, which prints this message
            // instead of running the command.
            Assert.Contains("SendToProfit is not shown or not enabled", After(output, "click SendToProfit"));
        }

        [Fact]
        public void ChoosingAnEnvironmentInTheDropdownIsKeptInTheSettings()
        {
            var outlook = new OutlookSession(Env("Alpha"), Env("Beta"));

            string output = outlook.Run("click dropDownEnvironment Beta");

            Assert.Equal("'Omgeving' [Alpha, *Beta*]", Shown(output, "dropDownEnvironment"));
            // Choosing an entry writes ChosenEnvironment into PCCSettings.xml in the session's own
            // settings folder, which the test reads straight from disk.
            Assert.Contains("<ChosenEnvironment>Beta</ChosenEnvironment>", File.ReadAllText(Path.Combine(outlook.SettingsFolder, "PCCSettings.xml")));
        }

        [Fact]
        public void ToggleMarksTheSelectedMailAndClearsTheMarkAgain()
        {
            string output = new OutlookSession(Env("Alpha")).Run(
                "mail subject=Draft to=\"Ann <ann@example.org>\"", "select 1", "click toggleSaveAfterSend", "show 1", "click toggleSaveAfterSend", "show 1");

            // Splitting on the click echo gives three parts: before the first click, from the
            // first click to the second (pressed state and the first "show 1"), and after the
            // second click (unpressed state and the second "show 1").
            string[] parts = output.Split(new[] { "> click toggleSaveAfterSend\n" }, System.StringSplitOptions.None);
            Assert.Equal("'Opslaan na verzenden' image 32x32 #00A000 pressed", Shown(parts[1], "toggleSaveAfterSend"));
            Assert.Contains("user property PCCUserProperty = save", parts[1]);
            Assert.Equal("'Opslaan na verzenden' image 32x32 #808080 not pressed", Shown(parts[2], "toggleSaveAfterSend"));
            Assert.DoesNotContain("user property", parts[2]);
        }
    }
}
