/*
 * xUnit builds a new instance for every test, so each test gets its own server and data copy. The
 * constructor resets the shared settings to two environments: one with no URL at all and one
 * pointing at the server's REST URL. The checks call UpdateInfoService and Downloader as the
 * application does and compare their results with update.json and the server's update file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Update;
using Xunit;

namespace JalratorProfitOfficeUpdate.Tests
{
    /// <summary>
    /// The update check and the download run through 009's own code against the Profit server stand-in
    /// (stubs/ProfitServer) on a free 127.0.0.1 port, with a temporary copy of its data folder whose
    /// update/update.json (read per request) each test varies.
    /// </summary>
    public class UpdateCheckTests : IDisposable
    {
        private readonly TestServer _server = new TestServer();

        /// <summary>
        /// The static constructor runs once, before any instance of this class is created and
        /// touches SettingsManager.
        /// </summary>
        static UpdateCheckTests()
        {
            // settings and log of this run stay out of the user's folders
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "upd-config-" + Guid.NewGuid().ToString("N")));
        }

        public UpdateCheckTests()
        {
            var environments = SettingsManager.Instance.PccSettings.EnvironmentSettings;
            environments.Clear();
            // An environment with a token but no URL sits beside the working one, and the update
            // is still found through Server.
            environments.Add("NoUrl", new EnvironmentSetting { EnvironmentId = "NoUrl", UserToken = "JanUserToken0001" });
            environments.Add("Server", new EnvironmentSetting
            {
                EnvironmentId = "Server", SettingsVersion = 3, RestServiceUrl = _server.Store.RestUrl,
                UserToken = "JanUserToken0001", ProxyType = ProxyType.DoNotUseProxy
            });
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private string UpdateJson => Path.Combine(_server.DataFolder, "update", "update.json");

        private static string LogFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), WriteLog.DataFolderName, WriteLog.FileName);

        [Fact]
        public async Task UpdateIsFoundAndDownloaded()
        {
            Assert.True(await UpdateInfoService.IsUpdateAvailableAsync());
            var info = await UpdateInfoService.GetUpdateInfoAsync();
            Assert.Equal(new Version(2026, 9, 0), info.Version);

            var target = Path.Combine(_server.DataFolder, "downloaded-" + info.FileName);
            using (var downloader = new Downloader())
                await downloader.DownloadFileAsync(info.FileUrl, info.FileHash, target);
            // The downloaded bytes must equal the server's update file exactly.
            Assert.Equal(File.ReadAllBytes(_server.Store.UpdateFile(info.FileName)), File.ReadAllBytes(target));
        }

        [Fact]
        public async Task NoRowsMeansNoUpdateAndNoError()
        {
            File.Delete(UpdateJson);
            // This records the log size before the call, so an equal size afterwards shows that
            // nothing was written.
            var logLength = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;

            Assert.Null(await UpdateInfoService.GetUpdateInfoAsync());
            Assert.Equal(logLength, File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0);
        }

        [Fact]
        public async Task OlderVersionIsNoUpdate()
        {
            // Only the version and file name are set, and a 1.0.0 entry does not count as an
            // available update.
            File.WriteAllText(UpdateJson, "{\"Version\":\"1.0.0\",\"FileName\":\"JalratorPCCSetup.msi\"}");

            Assert.False(await UpdateInfoService.IsUpdateAvailableAsync());
        }

        [Fact]
        public async Task BadHashFailsAndRemovesTheFile()
        {
            File.WriteAllText(UpdateJson, "{\"Version\":\"2026.9.0\",\"FileName\":\"JalratorPCCSetup.msi\",\"FileHash\":\"00000000000000000000000000000000\"}");
            var info = await UpdateInfoService.GetUpdateInfoAsync();

            var target = Path.Combine(_server.DataFolder, "downloaded-" + info.FileName);
            using (var downloader = new Downloader())
            {
                // ThrowsAsync needs the exact type, so the downloader must throw a plain Exception
                // carrying the validation-failed message.
                var ex = await Assert.ThrowsAsync<Exception>(() => downloader.DownloadFileAsync(info.FileUrl, info.FileHash, target));
                Assert.Equal(SR.ValidatingFileFailed, ex.Message);
            }
            // A failed hash check leaves no file at the target path.
            Assert.False(File.Exists(target));
        }
    }
}
