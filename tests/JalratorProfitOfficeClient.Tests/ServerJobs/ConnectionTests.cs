/*
 * Exercises environment import, connection testing and notification-hub tickets against the test
 * server. WritePoci serialises a one-environment PCCSettings to a .poci file. AddSettings then
 * exchanges the one-time password for a user token and checks the client version against the
 * server's versions.json. It saves the environment only when both steps succeed.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Jalrator.NotificationHub.Models;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Client.UI;
using Newtonsoft.Json;
using Xunit;

/// <summary>Import, connection state and hub ticket through 011's clients against the server stand-in.</summary>
[Collection("ClientSettings")]
public class ConnectionTests : IClassFixture<ProfitServerFixture>
{
    private readonly ProfitServerFixture _server;

    public ConnectionTests(ProfitServerFixture server)
    {
        _server = server;
    }

    /// <summary>
    /// The environment is built with no user token, so after import the token can only have come
    /// from the password exchange.
    /// </summary>
    private string WritePoci(string environmentId, string otp)
    {
        var settings = new PCCSettings();
        var environment = _server.NewEnvironment(null);
        environment.EnvironmentId = environmentId;
        environment.EnvironmentKey = "5F3C2A9E7B1D4C6A";
        environment.OTP = otp;
        settings.EnvironmentSettings.Add(environmentId, environment);
        var file = Path.Combine(_server.DataFolder, environmentId + ".poci");
        using (var stream = File.Create(file))
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);
        return file;
    }

    [Fact]
    public void Importing_a_poci_exchanges_the_one_time_password_validates_the_version_and_saves_the_environment()
    {
        var file = WritePoci("POCI-OK", "OTP-JAN-1");

        Assert.True(SettingsManager.Instance.AddSettings(file));

        var saved = SettingsManager.Instance.PccSettings.EnvironmentSettings["POCI-OK"];
        Assert.Equal("jan", _server.Store.UserOfToken(saved.UserToken));
        // After import, the one-time password is cleared, the .poci file is deleted and the
        // password is not kept in the server's user store.
        Assert.Equal(string.Empty, saved.OTP);
        Assert.False(File.Exists(file));
        Assert.DoesNotContain("OTP-JAN-1", File.ReadAllText(Path.Combine(_server.DataFolder, "users.json")));
        SettingsManager.Instance.PccSettings.EnvironmentSettings.Remove("POCI-OK");
    }

    [Fact]
    public void An_import_whose_version_the_server_refuses_is_not_saved()
    {
        var versions = Path.Combine(_server.DataFolder, "versions.json");
        var original = File.ReadAllText(versions);
        // Raising the minimum version to 9999 makes the server refuse this client. The replacement
        // matches the exact text in versions.json, so that file's spacing must stay as written.
        File.WriteAllText(versions, original.Replace("\"MinimumVersion\": \"0.0.0.0\", \"Status\": \"Error\"", "\"MinimumVersion\": \"9999.0.0.0\", \"Status\": \"Error\""));
        try
        {
            Assert.False(SettingsManager.Instance.AddSettings(WritePoci("POCI-OLD", "OTP-JAN-2")));
            Assert.False(SettingsManager.Instance.PccSettings.EnvironmentSettings.ContainsKey("POCI-OLD"));
        }
        finally
        {
            // versions.json is restored in finally so that later tests see the original minimum
            // version.
            File.WriteAllText(versions, original);
        }
    }

    [Fact]
    public void The_connection_test_checks_token_InSite_url_and_versions()
    {
        var info = new ConnectionTester(_server.Environment).TestConnectionAndGetVersionInfo();
        Assert.Equal("2026", info.Element("ProfitVersion").Value);

        // An unknown token makes the tester throw ProfitConnectionException carrying the server's
        // not-found message, and such an environment reports that it is not connected.
        var refused = Assert.Throws<ProfitConnectionException>(() => new ConnectionTester(_server.NewEnvironment("unknown-token")).TestConnectionAndGetVersionInfo());
        Assert.Contains("koppeling niet gevonden", refused.Message);
        Assert.False(_server.NewEnvironment("unknown-token").IsConnected);
    }

    /// <summary>
    /// The server answers the login-not-found fault; 011 turns it into a PccBaseException (an
    /// UnrecoverableConnectionException where the WCF client hands the fault detail on; Mono's
    /// client does not, see README).
    /// </summary>
    [Fact]
    public void Calls_with_an_unknown_token_fail()
    {
        using (var client = new OSCClient(_server.NewEnvironment("unknown-token")))
            Assert.ThrowsAny<PccBaseException>(() => client.GetSubjectTypes());
    }

    [Fact]
    public void The_hub_ticket_names_the_hub_and_carries_a_token_the_hub_accepts()
    {
        string ticket;
        using (var client = new OSCClient(_server.Environment))
            ticket = client.GetNotificationHubTicket("device-1");

        // The ticket is XML: an endpointurl element names the hub, and a token element holds JSON
        // for an AuthToken.
        var root = XDocument.Parse(ticket).Root;
        Assert.Equal(_server.Store.HubEndpointUrl, root.Element("endpointurl").Value);
        var token = JsonConvert.DeserializeObject<AuthToken>(root.Element("token").Value);
        Assert.Equal("jan", token.UserId);
        // Check returns null for an accepted token and an error text otherwise. Changing UserId to
        // another user makes the same token invalid.
        Assert.Null(_server.Store.HubTickets.Check(token));
        token.UserId = "els";
        Assert.Equal("Invalid token", _server.Store.HubTickets.Check(token));
    }
}
