/*
 * Collects fixed registry keys for the Office add-ins, a file size limit and its message, a
 * settings version, endpoint address templates, and a list of blocked file extensions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalrator.Profit.Office.Client
{
    public class Settings
    {
        public const string AnalysisAddinRegKey = @"SOFTWARE\Microsoft\Office\Excel\Addins\Jalrator.Profit.Office.Analysis";
        public const string ExcelAddinRegKey = @"SOFTWARE\Microsoft\Office\Excel\Addins\Jalrator.Profit.Office.Addin.Connector";
        public const string WordAddinRegKey = @"SOFTWARE\Microsoft\Office\Word\Addins\Jalrator.Profit.Office.Addin.Word";
        public const string OutlookAddinRegKey = @"SOFTWARE\Microsoft\Office\Outlook\Addins\Jalrator.Profit.Office.Addin.Connector";
        public const string PowerPointAddinRegKey = @"SOFTWARE\Microsoft\Office\PowerPoint\Addins\Jalrator.Profit.Office.Addin.Connector";
        public const string DocGenAddinRegKey = @"SOFTWARE\Microsoft\Office\Word\Addins\Jalrator.Profit.Office.DocGen";

        /// <summary>
        /// Works out to 20 * 1048576 * 6 / 4 = 31457280 bytes, which is exactly 30 * 1048576 and so
        /// matches the 30MB stated in MaxFileSizeMessage; changing one means changing the other.
        /// </summary>
        public const int MaxFileSize = (20 * (1024 * 1024) * 6) / 4;
        public const string MaxFileSizeMessage =
            "Het geselecteerde bestand is te groot. " + 
            "De maximaal toegestane bestandsgrootte is 30MB.";

        public const int Version = 4;

        public const string AppDataRelativeSettingsPath = @"Jalrator Software\OSCSettings";

        public const string AOLv1EndPointAddressPart = "onlineconnector.example";
        /// <summary>
        /// Both templates contain a {memberId} placeholder that has to be substituted before use.
        /// </summary>
        public const string AOLv2EndPointAddressRest = "https://{memberId}.rest.connector-online.example/profitrestservices";
        public const string AOLv2EndPointAddressSoap = "https://{memberId}.soap.connector-online.example/profitservices";

        /// <summary>
        /// Yields the six add-in keys in declaration order: analysis, Excel, Word, Outlook,
        /// PowerPoint and DocGen.
        /// </summary>
        public static IEnumerable<string> GetAddinRegistrykeys()
        {
            yield return AnalysisAddinRegKey;
            yield return ExcelAddinRegKey;
            yield return WordAddinRegKey;
            yield return OutlookAddinRegKey;
            yield return PowerPointAddinRegKey;
            yield return DocGenAddinRegKey;
        }

        /// <summary>
        /// Returns a read-only wrapper around the shared list, so callers cannot change the list
        /// through the result.
        /// </summary>
        public static ReadOnlyCollection<string> GetExtensionBlacklist() {
            return BlacklistExtensions.AsReadOnly();
        }

        /// <summary>
        /// Entries are lower-case and include the leading dot.
        /// </summary>
        private static readonly List<string> BlacklistExtensions =
            new List<string>()
            {
                ".ashx",
                ".asmx",
                ".aspx",
                ".axd",
                ".cshtm",
                ".cshtml",
                ".css",
                ".exe",
                ".hta",
                ".htm",
                ".html",
                ".js",
                ".jse",
                ".mhtm",
                ".mhtml",
                ".shtm",
                ".shtml",
                ".stm",
                ".svc",
                ".vb",
                ".vbe",
                ".vbhtm",
                ".vbhtml",
                ".vbs",
                ".xml"
            };
    }
}
