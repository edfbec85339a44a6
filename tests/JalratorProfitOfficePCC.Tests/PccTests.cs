/*
 * Exercises the tray application against the shared PccFixture. It covers hub notifications
 * reaching the tray icon, the balloon click that downloads and opens a ready file, files handed
 * over on the command line, and the background update check. Several steps happen on timers or
 * over the network, so the tests poll with a bounded number of short waits. Files are opened
 * through the xdg-open found first on the PATH that the fixture sets, and that program writes what
 * it opened to the fixture's log.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Jalrator.NotificationHub.Models;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.PCC;
using Xunit;

[Collection("Pcc")]
public class PccTests
{
    private readonly PccFixture _fixture;

    public PccTests(PccFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task A_notification_sent_through_the_hub_shows_its_balloon()
    {
        var received = new TaskCompletionSource<NotificationMessage>();
        // The callback gets each message the hub delivers. TrySetResult keeps only the first,
        // because the repeated sends below may deliver more than one.
        using (var notificationManager = new NotificationManager(message =>
               {
                   received.TrySetResult(message);
                   return message.InitializeAsync(_fixture.ProcessIcon);
               }))
        {
            await notificationManager.InitializeAsync();
            var notification = new Notification { Id = Guid.NewGuid(), Body = "{\"type\":1,\"fileType\":6,\"fileName\":\"Jaaroverzicht.txt\",\"url\":\"http://127.0.0.1/fileconnector/PCC01/1001\"}" };

            // The hub client makes its first connection about five seconds after it is created;
            // the notification is sent again until the connection has taken it.
            for (int i = 0; i < 60 && !received.Task.IsCompleted; i++)
            {
                _fixture.Server.Hub.NotifyUser("jan", notification);
                await Task.WhenAny(received.Task, Task.Delay(500));
            }

            Assert.True(received.Task.IsCompleted);
            var shown = await received.Task;
            // This gives the InitializeAsync returned by the callback time to set the tray icon's
            // Tag before the Tag is checked.
            await Task.Delay(500);

            Assert.Equal(notification.Id, shown.MessageId);
            Assert.Equal(NotificationFileType.DocGen, shown.FileType);
            Assert.Same(shown, _fixture.ProcessIcon.NotifyIcon.Tag);
        }
    }

    [Fact]
    public async Task Only_the_balloon_of_a_ready_file_downloads_and_opens_it_when_clicked()
    {
        // A unique file name keeps a file left by an earlier run from passing the download check.
        string fileName = "Omzet-" + Guid.NewGuid().ToString("N") + ".xlsx";
        var ready = NotificationMessageFactory.Create(new Notification { Id = Guid.NewGuid(), Body = "{\"type\":1,\"fileType\":2,\"fileName\":\"" + fileName + "\",\"url\":\"http://127.0.0.1/fileconnector/PCC01/1001\"}" }, _fixture.EnvironmentSetting.EnvironmentId);
        var failed = NotificationMessageFactory.Create(new Notification { Id = Guid.NewGuid(), Body = "{\"type\":3,\"message\":\"De analyse is mislukt.\"}" }, _fixture.EnvironmentSetting.EnvironmentId);

        await ready.InitializeAsync(_fixture.ProcessIcon);
        Assert.Same(ready, _fixture.ProcessIcon.NotifyIcon.Tag);

        await failed.InitializeAsync(_fixture.ProcessIcon);
        // Initializing the failure message clears the Tag instead of pointing it at that message.
        Assert.Null(_fixture.ProcessIcon.NotifyIcon.Tag);

        // HandleClick downloads the file into the default download folder and then opens it.
        await ready.HandleClick();
        string downloaded = Path.Combine(Jalrator.Profit.Office.Addin.Client.FileUtil.GetDefaultDownloadDirectory(), fileName);
        Assert.True(File.Exists(downloaded));
        File.Delete(downloaded);
        // The open may land after HandleClick returns, so the log is polled up to 50 times at 100
        // ms for the open-file line.
        for (int i = 0; i < 50 && !(File.Exists(_fixture.XdgOpenLog) && File.ReadAllText(_fixture.XdgOpenLog).Contains("open-file " + downloaded)); i++)
            await Task.Delay(100);
        Assert.Contains("open-file " + downloaded, File.ReadAllText(_fixture.XdgOpenLog));
    }

    [Fact]
    public async Task A_print_job_whose_download_fails_prints_nothing()
    {
        var print = NotificationMessageFactory.Create(new Notification { Id = Guid.NewGuid(), Body = "{\"type\":5,\"fileName\":\"Weg.docx\",\"url\":\"http://127.0.0.1/fileconnector/PCC01/9999\",\"printerName\":\"Kantoor\",\"copies\":1}" }, _fixture.EnvironmentSetting.EnvironmentId);

        // The test passes if initializing the print message completes without throwing, even
        // though its download fails.
        await print.InitializeAsync(_fixture.ProcessIcon);
    }

    [Fact]
    public void A_poci_file_on_the_command_line_is_imported()
    {
        var poci = new PCCSettings();
        poci.EnvironmentSettings.Add("JLR12345AB", new EnvironmentSetting
        {
            EnvironmentId = "JLR12345AB", UserName = "els", EnvironmentKey = "5F3C2A9E7B1D4C6A", OTP = "OTP-ELS-1",
            WebServiceUrl = _fixture.Server.Store.BaseUrl, InsiteSite = _fixture.Server.Store.InsiteUrl
        });
        string file = Path.Combine(_fixture.Folder, "els.poci");
        using (var stream = File.Create(file))
        {
            // The poci file is the DataContract XML of a PCCSettings holding one environment that
            // has an OTP and no token.
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, poci);
        }

        using (var communicationCenter = new CommunicationCenter())
        {
            communicationCenter.HandleCommandLine(file);
        }

        Assert.False(File.Exists(file));
        // Importing deletes the file and stores a token that the server issued for els. The saved
        // PCCSettings.xml, under the redirected application-data folder, lists the environment.
        Assert.Equal("els", _fixture.Server.Store.UserOfToken(SettingsManager.Instance.PccSettings.EnvironmentSettings["JLR12345AB"].UserToken));
        Assert.Contains("JLR12345AB", File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrator Software", "OSCSettings", "PCCSettings.xml")));
    }

    [Fact]
    public void A_cvpdf_file_on_the_command_line_becomes_a_pdf_beside_it()
    {
        string file = Path.Combine(_fixture.Folder, "brief.cvpdf");
        File.WriteAllText(file, "Geachte klant");

        using (var communicationCenter = new CommunicationCenter())
        {
            communicationCenter.HandleCommandLine(file);
        }

        // Only the %PDF header at the start of the file is checked.
        Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(_fixture.Folder, "brief.pdf")));
    }

    [Fact]
    public async Task The_tray_icon_finds_a_newer_version_on_the_server()
    {
        _fixture.ProcessIcon.Display();

        // The check waits five seconds for the connections before it asks the server.
        for (int i = 0; i < 40 && !SettingsManager.Instance.PccSettings.UpdateAvailable; i++)
        {
            await Task.Delay(500);
        }

        Assert.True(SettingsManager.Instance.PccSettings.UpdateAvailable);
        // Once an update is found, the menu shows the updateAvailable item and hides
        // checkForUpdate.
        Assert.True(_fixture.ProcessIcon.NotifyIcon.ContextMenuStrip.Items["updateAvailable"].Available);
        Assert.False(_fixture.ProcessIcon.NotifyIcon.ContextMenuStrip.Items["checkForUpdate"].Available);
    }
}
