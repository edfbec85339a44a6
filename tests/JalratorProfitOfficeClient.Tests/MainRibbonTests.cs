/*
 * Builds MainRibbon over a fake managed application and checks which save targets its menu lists
 * and which groups it shows as items open. Environments are added to the shared SettingsManager
 * settings and removed afterwards; the collection attribute keeps this from running alongside
 * other tests that touch those settings.
 */
using System;
using System.Linq;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

[Collection("ClientSettings")]
public class MainRibbonTests
{
    private class ManagedApp : IManagedApplication
    {
        public event EventHandler ManagedItemOpened;
        public IManagedItem ActiveManagedItem { get; set; }
        public EnvironmentSetting GetEnvironmentSettings(string environmentId) => null;
        /// <summary>
        /// Open raises ManagedItemOpened with the item as sender, and that is what makes the ribbon
        /// change its visible groups below.
        /// </summary>
        public void Open(IManagedItem item) => ManagedItemOpened?.Invoke(item, EventArgs.Empty);
    }

    private class Item : IManagedItem
    {
        public DocumentSettings DocumentSettings { get; set; }
        public string FullName => "doc.docx";
        public bool Saved => true;
        public string Save() => FullName;
        public void OnClose(ref bool cancel) { }
    }

    public MainRibbonTests(ClientSettingsFixture fixture)
    {
    }

    private static EnvironmentSetting Environment(string id) =>
        new EnvironmentSetting { EnvironmentId = id, InsiteSite = "http://127.0.0.1:1/" + id, WebServiceUrl = "http://127.0.0.1:1/" };

    [Fact]
    public void The_save_menu_offers_each_usable_environment_and_shows_for_a_new_document()
    {
        var environments = SettingsManager.Instance.PccSettings.EnvironmentSettings;
        environments["RIB1"] = Environment("RIB1");
        environments["RIB2"] = Environment("RIB2");
        // RIB3 has an empty InsiteSite and WebServiceUrl, so it must not appear in the menu.
        environments["RIB3"] = new EnvironmentSetting { EnvironmentId = "RIB3", InsiteSite = "", WebServiceUrl = "" };
        try
        {
            var app = new ManagedApp();
            using (var ribbon = new MainRibbon(new RibbonFactory()))
            {
                ribbon.Initialize(app);
                RibbonMenu menu = (RibbonMenu)ribbon.Tabs[0].Groups[1].Items[0];

                // Only RIB tags are compared, since the shared settings may hold other
                // environments, such as the fixture's.
                Assert.Equal(new[] { "RIB1", "RIB2" }, menu.Items.Cast<RibbonButton>().Select(b => (string)b.Tag).Where(t => t.StartsWith("RIB")).OrderBy(t => t));

                // An item without DocumentSettings shows group 1 and hides group 0. An item with
                // settings shows group 2 and hides group 1.
                app.Open(new Item());
                Assert.True(ribbon.Tabs[0].Groups[1].Visible);
                Assert.False(ribbon.Tabs[0].Groups[0].Visible);

                app.Open(new Item { DocumentSettings = new DocumentSettings() });
                Assert.True(ribbon.Tabs[0].Groups[2].Visible);
                Assert.False(ribbon.Tabs[0].Groups[1].Visible);
            }
        }
        finally
        {
            environments.Remove("RIB1");
            environments.Remove("RIB2");
            environments.Remove("RIB3");
        }
    }
}
