using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Update;
using Xunit;

namespace JalratorProfitOfficeUpdate.Tests
{
    /// <summary>
    /// The update check and the download run through 009's own code against a small REST server
    /// on 127.0.0.1 that answers dataconnectors/GetAppUpdateInfo (token required) and serves the installer.
    /// </summary>
    public class UpdateCheckTests : IDisposable
    {
        private const string Token = "user-token";
        private static readonly byte[] Installer = Encoding.UTF8.GetBytes("installer bytes");
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseUrl;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
        private string _rows = "[]";

        static UpdateCheckTests()
        {
            // settings and log of this run stay out of the user's folders
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "upd-config-" + Guid.NewGuid().ToString("N")));
        }

        public UpdateCheckTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _baseUrl = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(_baseUrl);
            _listener.Start();
            Task.Run(Serve);
            Directory.CreateDirectory(_folder);

            var environments = SettingsManager.Instance.PccSettings.EnvironmentSettings;
            environments.Clear();
            environments.Add("NoUrl", new EnvironmentSetting { EnvironmentId = "NoUrl", UserToken = Token });
            environments.Add("Server", new EnvironmentSetting
            {
                EnvironmentId = "Server", SettingsVersion = 2, RestServiceUrl = _baseUrl + "ProfitRestServices/",
                UserToken = Token, ProxyType = ProxyType.DoNotUseProxy
            });
        }

        public void Dispose()
        {
            _listener.Close();
            Directory.Delete(_folder, true);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); } catch { return; }
                var path = context.Request.Url.AbsolutePath;
                byte[] body = null;
                if (path == "/ProfitRestServices/dataconnectors/GetAppUpdateInfo" && context.Request.QueryString["values"] == "1")
                {
                    if (context.Request.Headers["Authorization"] == "JalratorToken " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Token)))
                        body = Encoding.UTF8.GetBytes("{\"rows\":" + _rows + "}");
                    else
                        context.Response.StatusCode = 401;
                }
                else if (path == "/files/setup.exe")
                    body = Installer;
                else
                    context.Response.StatusCode = 404;
                if (body != null)
                    context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private void OfferUpdate(string version, string hash)
        {
            _rows = $"[{{\"Version\":\"{version}\",\"FileName\":\"setup.exe\",\"FileURL\":\"{_baseUrl}files/setup.exe\",\"FileHash\":\"{hash}\",\"Comment\":\"Nieuwe PCC\"}}]";
        }

        private static string Md5(byte[] data)
        {
            return BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "");
        }

        private static string LogFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), WriteLog.DataFolderName, WriteLog.FileName);

        [Fact]
        public async Task UpdateIsFoundAndDownloaded()
        {
            OfferUpdate("9999.1.2", Md5(Installer));

            Assert.True(await UpdateInfoService.IsUpdateAvailableAsync());
            var info = await UpdateInfoService.GetUpdateInfoAsync();
            Assert.Equal(new Version(9999, 1, 2), info.Version);
            Assert.Equal("Nieuwe PCC", info.Comment);

            var target = Path.Combine(_folder, info.FileName);
            using (var downloader = new Downloader())
                await downloader.DownloadFileAsync(info.FileUrl, info.FileHash, target);
            Assert.Equal(Installer, File.ReadAllBytes(target));
        }

        [Fact]
        public async Task NoRowsMeansNoUpdateAndNoError()
        {
            _rows = "[]";
            var logLength = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;

            Assert.Null(await UpdateInfoService.GetUpdateInfoAsync());
            Assert.Equal(logLength, File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0);
        }

        [Fact]
        public async Task OlderVersionIsNoUpdate()
        {
            OfferUpdate("1.0.0", Md5(Installer));

            Assert.False(await UpdateInfoService.IsUpdateAvailableAsync());
        }

        [Fact]
        public async Task BadHashFailsAndRemovesTheFile()
        {
            var target = Path.Combine(_folder, "setup.exe");
            using (var downloader = new Downloader())
            {
                var ex = await Assert.ThrowsAsync<Exception>(() => downloader.DownloadFileAsync(new Uri(_baseUrl + "files/setup.exe"), Md5(new byte[] { 1 }), target));
                Assert.Equal(SR.ValidatingFileFailed, ex.Message);
            }
            Assert.False(File.Exists(target));
        }
    }
}
