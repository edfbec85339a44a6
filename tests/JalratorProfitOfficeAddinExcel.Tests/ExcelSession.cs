using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using OfficeHost;

/// <summary>
/// One Excel session in OfficeHost with the add-in started in it, in an application domain of its
/// own, on settings in a temporary application-data folder.
/// </summary>
public sealed class ExcelSession : IDisposable
{
    private ExcelSession(HostForm host, string folder)
    {
        Host = host;
        Folder = folder;
    }

    public HostForm Host { get; }

    public string Folder { get; }

    public string Output => Host.Output;

    /// <summary>
    /// Writes PCCSettings.xml with the environments (id, server address) and starts Excel with the
    /// add-in the way OfficeHost does.
    /// </summary>
    public static ExcelSession Start(params (string Id, string Server)[] environments)
    {
        string folder = Path.Combine(Path.GetTempPath(), "x002-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        var settings = new PCCSettings();
        foreach ((string id, string server) in environments)
        {
            settings.EnvironmentSettings[id] = new EnvironmentSetting
            {
                EnvironmentId = id,
                InsiteSite = server + "/insite/" + id,
                WebServiceUrl = server + "/profitservices/OSCConnector.asmx",
                RestServiceUrl = server + "/ProfitRestServices",
                ProxyType = ProxyType.DoNotUseProxy,
                UserToken = "token-" + id,
            };
        }

        string settingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrator Software", "OSCSettings");
        Directory.CreateDirectory(settingsFolder);
        using (FileStream stream = File.Create(Path.Combine(settingsFolder, "PCCSettings.xml")))
        {
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);
        }

        string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        HostForm host = HostForm.CreateInNewDomain("excel", baseDirectory);
        host.CaptureOutput();
        host.StartAddIn(Path.Combine(baseDirectory, "JalratorProfitOfficeAddinExcel.dll"));
        return new ExcelSession(host, folder);
    }

    /// <summary>
    /// Runs the commands in OfficeHost and returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        int start = Host.Output.Length;
        foreach (string command in commands)
        {
            Host.Execute(command);
        }

        return Host.Output.Substring(start);
    }

    /// <summary>
    /// A workbook file linked to a Profit subject, as Profit hands it out: its POCProps document
    /// property holds the link and its signature.
    /// </summary>
    public string LinkedWorkbook(string environmentId, long subjectId, long subjectTypeId, string fileId)
    {
        string path = Path.Combine(Folder, "Offerte.xlsx");
        Run("new", "save " + path, "close");
        string data = string.Format("D{0:X}@I{1}@D{2:X}@D{3:X}@D{4:X}@D{5:X}@D{6:X}@I{7}@I{8}@D{9:X}@D{10:X}@D{11:X}@I{12}@I{13}@{14}@L{15}@I{16}@D{17}@I{18}@I{19}~-~*",
            1, environmentId, subjectId, subjectTypeId & 0xFFFFFFFF, 0, 0, 0, "Offerte", string.Empty, 0, 0, 0, string.Empty, "Offerte.xlsx", "H45000", string.Empty, "user", 0, fileId, "document-token");
        var signature = new StringBuilder();
        foreach (byte b in MD5.Create().ComputeHash(Encoding.Default.GetBytes(data)))
        {
            signature.Append(b.ToString("x2"));
        }

        using (OfficeDocumentPropertiesPackage properties = OfficeDocumentPropertiesPackage.Open(path, true))
        {
            properties["POCProps"] = data + "@I" + signature;
        }

        return path;
    }

    public void Dispose()
    {
        if (!Host.Quitted)
        {
            Host.Execute("quit");
        }

        try
        {
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }
}
