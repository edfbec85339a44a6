using System.IO;
using System.Security.Cryptography;
using System.Text;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

/// <summary>
/// Runs Excel in OfficeHost with the add-in, as a user does, on settings in a temporary
/// application-data folder of its own.
/// </summary>
public sealed class OfficeHostRun : OfficeHostProcess
{
    public OfficeHostRun(params EnvironmentSetting[] environments)
        : base("excel", "JalratorProfitOfficeAddinExcel.dll", environments)
    {
    }

    public static EnvironmentSetting Environment(string id, string server, string userToken = null) => new EnvironmentSetting
    {
        EnvironmentId = id,
        UserToken = userToken,
        InsiteSite = server + "insite/",
        WebServiceUrl = server,
        RestServiceUrl = server + "ProfitRestServices/",
        ProxyType = ProxyType.DoNotUseProxy,
    };

    /// <summary>
    /// Whether the add-in opened the page: the shell stand-in (stubs/bin/xdg-open) logs it.
    /// </summary>
    public bool OpenedPage(string url)
    {
        return File.Exists(OpenedLog) && File.ReadAllText(OpenedLog).Contains("open-url " + url);
    }

    /// <summary>
    /// A workbook file linked to a Profit subject, as Profit hands it out: its POCProps document
    /// property holds the link and its signature.
    /// </summary>
    public string LinkedWorkbook(string environmentId, long subjectId, long subjectTypeId, string fileId, string documentToken)
    {
        string path = Path.Combine(Folder, "Offerte.xlsx");
        new Application().Workbooks.Add().SaveAs(path);
        string data = string.Format("D{0:X}@I{1}@D{2:X}@D{3:X}@D{4:X}@D{5:X}@D{6:X}@I{7}@I{8}@D{9:X}@D{10:X}@D{11:X}@I{12}@I{13}@{14}@L{15}@I{16}@D{17}@I{18}@I{19}~-~*",
            1, environmentId, subjectId, subjectTypeId & 0xFFFFFFFF, 0, 0, 0, "Offerte", string.Empty, 0, 0, 0, string.Empty, "Offerte.xlsx", "H45000", string.Empty, "user", 0, fileId, documentToken);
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
}
