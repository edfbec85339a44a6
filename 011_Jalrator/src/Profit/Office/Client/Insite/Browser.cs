/*
 * Builds Insite page URLs and opens them through ProcessHelper.
 */
using System.Diagnostics;

namespace Jalrator.Profit.Office.Client.Insite
{
    public class Browser
    {
        public static string BuildUrl(DossierType type, string dataid)
        {
            // The query parameters are appended directly to the dossier type's URL, with the data
            // id inserted as given.
            return type.Url + "?poc=1&fileiddata=" + dataid;
        }

        public static void Open(string url)
        {
            ProcessHelper.Open(url);
        }

        public static void OpenSaveEmailPage(EnvironmentSetting settings, string result)
        {
            // The page name and query are appended to the Insite site address after it passes
            // through UrlHelper.AddSlash.
            var url = UrlHelper.AddSlash(settings.InsiteSite) + "saveemail" +
                "?fileiddata=" + result;

            ProcessHelper.Open(url);
        }

        public static void OpenSaveFilePage(EnvironmentSetting settings, string dataid)
        {
            var url = UrlHelper.AddSlash(settings.InsiteSite) + "savefile" +
                "?fileiddata=" + dataid;

            ProcessHelper.Open(url);
        }
    }
}
