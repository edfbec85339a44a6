/*
 * Sets up the first run of the client's settings, once for the ClientSettings test collection.
 * XDG_CONFIG_HOME is pointed at a fresh temporary folder, so that ApplicationData resolves inside
 * it on Unix. A settings.poci, serialized with DataContractSerializer, is written there and names
 * a web service on a local HttpListener. Then SettingsManager.Instance is read. The order matters:
 * the variable, the listener and the file all exist before the singleton is first built. What that
 * first build left behind, the saved PCCSettings.xml and whether settings.poci remains, is
 * captured for the tests. Dispose closes the listener and deletes the folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Jalrator.Profit.Office.Client;
using Xunit;

/// <summary>
/// Points the user's application-data folder at a temporary folder holding a first-run
/// settings.poci, with a token and version service on 127.0.0.1 to import it, and then builds
/// SettingsManager.Instance there, noting what the first run left on disk.
/// </summary>
public class ClientSettingsFixture : IDisposable
{
    public const string Otp = "4711";
    public const string Token = "token-from-otp";

    private readonly HttpListener _listener = new HttpListener();

    public ClientSettingsFixture()
    {
        Folder = Path.Combine(Path.GetTempPath(), "c011-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        // This must come before GetFolderPath, which on Unix reads this variable to find
        // ApplicationData.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
        SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(SettingsFolder);

        int port = FreePort();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        // A background thread keeps the serving loop from holding the test process open.
        new Thread(Serve) { IsBackground = true }.Start();

        var firstRun = new PCCSettings();
        firstRun.EnvironmentSettings.Add("POCI1", new EnvironmentSetting
        {
            EnvironmentId = "POCI1", UserName = "user", EnvironmentKey = "key", OTP = Otp,
            WebServiceUrl = "http://127.0.0.1:" + port + "/", InsiteSite = "http://127.0.0.1:" + port + "/insite",
        });
        string poci = Path.Combine(SettingsFolder, "settings.poci");
        using (var stream = File.Create(poci))
        {
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, firstRun);
        }

        // Instance is first read only here, after the file and the listener exist, so whatever its
        // first build does sees both.
        SettingsManager manager = SettingsManager.Instance;
        string saved = Path.Combine(SettingsFolder, "PCCSettings.xml");
        // Null when no PCCSettings.xml was written.
        FirstRunSettingsXml = File.Exists(saved) ? File.ReadAllText(saved) : null;
        FirstRunPociLeft = File.Exists(poci);
    }

    public string Folder { get; }

    public string SettingsFolder { get; }

    public string FirstRunSettingsXml { get; }

    public bool FirstRunPociLeft { get; }

    public void Dispose()
    {
        _listener.Close();
        // An IOException on delete is ignored, so a file still in use doesn't fail the run.
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    private static int FreePort()
    {
        // Port 0 lets the OS pick a free port. It is read back, then released for the HttpListener
        // to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Answers GetTokenFromOTP with a token for the right one-time password, and ValidateVersion
    /// with an OK status.
    /// </summary>
    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            // GetContext throws once Close stops the listener, which ends this thread.
            try { context = _listener.GetContext(); } catch (Exception) { return; }

            string request = new StreamReader(context.Request.InputStream).ReadToEnd();
            string action = context.Request.Headers["SOAPAction"] ?? string.Empty;
            string body;
            // A token is returned only when the request contains the one-time password as element
            // text; any other GetTokenFromOTP request gets the fault.
            if (action.Contains("GetTokenFromOTP") && request.Contains(">" + Otp + "<"))
                body = "<GetTokenFromOTPResponse xmlns=\"urn:Jalrator.Profit.Services\"><GetTokenFromOTPResult>" + Token + "</GetTokenFromOTPResult></GetTokenFromOTPResponse>";
            else if (action.Contains("ValidateVersion"))
                body = "<ValidateVersionResponse xmlns=\"urn:Jalrator.Profit.Services\"><ValidateVersionResult><Status>OK</Status></ValidateVersionResult></ValidateVersionResponse>";
            else
                body = "<s:Fault><faultcode>s:Client</faultcode><faultstring>Unknown request</faultstring></s:Fault>";

            byte[] response = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + body + "</s:Body></s:Envelope>");
            // Faults are sent with status 500, as SOAP 1.1 over HTTP does, and normal replies with
            // 200.
            context.Response.StatusCode = body.StartsWith("<s:Fault") ? 500 : 200;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(response, 0, response.Length);
            context.Response.Close();
        }
    }
}

/// <summary>
/// Test classes in this collection share one fixture instance, so the first-run setup happens once
/// for all of them.
/// </summary>
[CollectionDefinition("ClientSettings")]
public class ClientSettingsCollection : ICollectionFixture<ClientSettingsFixture>
{
}
