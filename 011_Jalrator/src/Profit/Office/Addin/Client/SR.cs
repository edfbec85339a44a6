using System;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Resources;
using System.Security.Permissions;

namespace Jalrator.Profit.Office.Addin.Client
{
    [GeneratedCode("LannetixResourceTool", "1.0.0.0")]
    public class SR
    {
        public static CultureInfo Culture
        {
            get { return Keys.Culture; }
            set { Keys.Culture = value; }
        }

        public static string DocumentSaveQuestion { get { return Keys.GetString("DocumentSaveQuestion"); } }
        public static string FileSaveFailed { get { return Keys.GetString("FileSaveFailed"); } }
        public static string FileUploadFailed { get { return Keys.GetString("FileUploadFailed"); } }
        public static string FiscalSaveFailed { get { return Keys.GetString("FiscalSaveFailed"); } }
        public static string FiscalSaveQuestion { get { return Keys.GetString("FiscalSaveQuestion"); } }
        public static string NoEnvironment { get { return Keys.GetString("NoEnvironment"); } }
        public static string OpenBrowserFailed { get { return Keys.GetString("OpenBrowserFailed"); } }
        public static string OpeningBrowser { get { return Keys.GetString("OpeningBrowser"); } }
        public static string PreparingSave { get { return Keys.GetString("PreparingSave"); } }
        public static string Save { get { return Keys.GetString("Save"); } }
        public static string SaveInProfit { get { return Keys.GetString("SaveInProfit"); } }
        public static string SaveNew { get { return Keys.GetString("SaveNew"); } }
        public static string SubjectIdNotFound { get { return Keys.GetString("SubjectIdNotFound"); } }
        public static string UpdateSubjectFailed { get { return Keys.GetString("UpdateSubjectFailed"); } }

        public static string Environment(string environmentId)
        {
            return Keys.GetString("Environment", environmentId);
        }

        [GeneratedCode("LannetixResourceTool", "1.0.0.0")]
        private class Keys
        {
            public const string DocumentSaveQuestion = "DocumentSaveQuestion";
            public const string Environment = "Environment";
            public const string FileSaveFailed = "FileSaveFailed";
            public const string FileUploadFailed = "FileUploadFailed";
            public const string FiscalSaveFailed = "FiscalSaveFailed";
            public const string FiscalSaveQuestion = "FiscalSaveQuestion";
            public const string NoEnvironment = "NoEnvironment";
            public const string OpenBrowserFailed = "OpenBrowserFailed";
            public const string OpeningBrowser = "OpeningBrowser";
            public const string PreparingSave = "PreparingSave";
            public const string Save = "Save";
            public const string SaveInProfit = "SaveInProfit";
            public const string SaveNew = "SaveNew";
            public const string SubjectIdNotFound = "SubjectIdNotFound";
            public const string UpdateSubjectFailed = "UpdateSubjectFailed";

            static private ResourceManager _resourceManager = new ResourceManager(typeof(SR));
            static private CultureInfo _culture;

            Keys() { }

            public static CultureInfo Culture
            {
                get { return _culture; }
                set { _culture = value; }
            }

            public static string GetString(string key, params object[] args)
            {
                return String.Format(_resourceManager.GetString(key, _culture), args);
            }

            public static string GetString(string key)
            {
                return _resourceManager.GetString(key, _culture);
            }
        }
    }
}
