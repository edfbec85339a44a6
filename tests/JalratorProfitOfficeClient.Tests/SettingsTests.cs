/*
 * Checks the shared SettingsManager singleton: what ClientSettingsFixture recorded on its first
 * run, a save-and-load round trip through the fixture's settings folder, and how ProxyUsageType
 * maps to the stored ProxyType. The tests change SettingsManager.Instance in place, so each one
 * reads only entries it set itself or that the fixture put there.
 */
using System.IO;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Xunit;

/// <summary>
/// Tests in the ClientSettings collection share one fixture instance, and xUnit runs them one after
/// another, never in parallel with each other.
/// </summary>
[Collection("ClientSettings")]
public class SettingsTests
{
    private readonly ClientSettingsFixture _fixture;

    public SettingsTests(ClientSettingsFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public void First_run_imports_settings_poci_with_a_token_and_saves_it()
    {
        Assert.NotNull(_fixture.FirstRunSettingsXml);
        Assert.Contains("POCI1", _fixture.FirstRunSettingsXml);
        Assert.False(_fixture.FirstRunPociLeft);
        Assert.Equal(ClientSettingsFixture.Token, SettingsManager.Instance.PccSettings.EnvironmentSettings["POCI1"].UserToken);
    }

    [Fact]
    public void Settings_are_saved_to_and_loaded_from_the_user_folder_with_the_token_encrypted()
    {
        var manager = SettingsManager.Instance;
        manager.PccSettings.EnvironmentSettings["SAVE1"] = new EnvironmentSetting { EnvironmentId = "SAVE1", WebServiceUrl = "http://127.0.0.1:1/", InsiteSite = "http://127.0.0.1:1/insite", UserToken = "secret-token" };

        manager.Save();
        string path = Path.Combine(_fixture.SettingsFolder, "PCCSettings.xml");
        // The file on disk must not hold the token as plain text, while the Load below must still
        // give it back unchanged.
        Assert.DoesNotContain("secret-token", File.ReadAllText(path));

        PCCSettings before = manager.PccSettings;
        Assert.True(manager.Load(path));
        // Load swaps in a new PccSettings object, so the values checked next come from the file
        // and not from the entry added in memory.
        Assert.NotSame(before, manager.PccSettings);

        Assert.Equal("secret-token", manager.PccSettings.EnvironmentSettings["SAVE1"].UserToken);
        Assert.Equal("http://127.0.0.1:1/", manager.PccSettings.EnvironmentSettings["SAVE1"].WebServiceUrl);
    }

    [Fact]
    public void Proxy_usage_converts_to_and_from_the_stored_proxy_type()
    {
        var setting = new EnvironmentSetting { ProxyType = ProxyType.DoNotUseProxy };
        Assert.Equal(ProxyUsage.NoProxy, setting.ProxyUsageType);

        setting.ProxyUsageType = ProxyUsage.CustomProxy;
        // Choosing a custom proxy on a setting that used no proxy stores Anonymous. The next steps
        // show that an existing UsernamePassword type is kept instead.
        Assert.Equal(ProxyType.Anonymous, setting.ProxyType);

        setting.ProxyType = ProxyType.UsernamePassword;
        setting.ProxyUsageType = ProxyUsage.CustomProxy;
        Assert.Equal(ProxyType.UsernamePassword, setting.ProxyType);
        Assert.Equal(ProxyUsage.CustomProxy, setting.ProxyUsageType);
    }
}
