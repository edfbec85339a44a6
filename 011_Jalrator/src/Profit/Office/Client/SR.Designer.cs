using System.CodeDom.Compiler;

namespace Jalrator.Profit.Office.Client {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
    internal class SR {
        
        /// <summary>
        ///   Gets the culture used for looking up resources in this class.
        /// </summary>
        public static System.Globalization.CultureInfo Culture {
            get { return Keys.Culture; }
            set { Keys.Culture = value; } 
        }
        
        public static string CloseButton {
            get { return Keys.GetString(Keys.CloseButton); }
        }
        
        public static string CommunicationError {
            get { return Keys.GetString(Keys.CommunicationError); }
        }
        
        public static string DeleteExcludeEmail {
            get { return Keys.GetString(Keys.DeleteExcludeEmail); }
        }
        
        public static string DeserializeError {
            get { return Keys.GetString(Keys.DeserializeError); }
        }
        
        public static string Detail {
            get { return Keys.GetString(Keys.Detail); }
        }
        
        public static string ErrorDetailsDialogTitle {
            get { return Keys.GetString(Keys.ErrorDetailsDialogTitle); }
        }
        
        public static string ErrorUserDialogTitle {
            get { return Keys.GetString(Keys.ErrorUserDialogTitle); }
        }
        
        public static string GeneralConnectionError {
            get { return Keys.GetString(Keys.GeneralConnectionError); }
        }
        
        public static string InsiteUrlUnkown {
            get { return Keys.GetString(Keys.InsiteUrlUnkown); }
        }
        
        public static string NoEnvironment {
            get { return Keys.GetString(Keys.NoEnvironment); }
        }
        
        public static string NoRightsOnFile {
            get { return Keys.GetString(Keys.NoRightsOnFile); }
        }
        
        public static string NoToken {
            get { return Keys.GetString(Keys.NoToken); }
        }
        
        public static string NoWebservicesUrlSpecified {
            get { return Keys.GetString(Keys.NoWebservicesUrlSpecified); }
        }
        
        public static string NoWebserviceUrl {
            get { return Keys.GetString(Keys.NoWebserviceUrl); }
        }
        
        public static string OkButtonText {
            get { return Keys.GetString(Keys.OkButtonText); }
        }
        
        public static string PccNewVersionError {
            get { return Keys.GetString(Keys.PccNewVersionError); }
        }
        
        public static string PccNewVersionWarning {
            get { return Keys.GetString(Keys.PccNewVersionWarning); }
        }
        
        public static string PrintingFailed {
            get { return Keys.GetString(Keys.PrintingFailed); }
        }
        
        public static string SaveEnviromentOk {
            get { return Keys.GetString(Keys.SaveEnviromentOk); }
        }
        
        public static string UnexpectedError {
            get { return Keys.GetString(Keys.UnexpectedError); }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
        private class Keys {
            
            private static System.Globalization.CultureInfo _culture = null;
            
            private static global::System.Resources.ResourceManager _resourceManager = new global::System.Resources.ResourceManager(typeof(SR));

            private Keys() {
            }

            public static global::System.Globalization.CultureInfo Culture
            {
              get  { return _culture; }
              set { _culture = value; } 
            }

            public static string GetString(string key) {
                    return _resourceManager.GetString(key, _culture);
            }


            public const string CloseButton = "CloseButton";

            public const string CommunicationError = "CommunicationError";

            public const string DeleteExcludeEmail = "DeleteExcludeEmail";

            public const string DeserializeError = "DeserializeError";

            public const string Detail = "Detail";

            public const string ErrorDetailsDialogTitle = "ErrorDetailsDialogTitle";

            public const string ErrorUserDialogTitle = "ErrorUserDialogTitle";

            public const string GeneralConnectionError = "GeneralConnectionError";

            public const string InsiteUrlUnkown = "InsiteUrlUnkown";

            public const string NoEnvironment = "NoEnvironment";

            public const string NoRightsOnFile = "NoRightsOnFile";

            public const string NoToken = "NoToken";

            public const string NoWebservicesUrlSpecified = "NoWebservicesUrlSpecified";

            public const string NoWebserviceUrl = "NoWebserviceUrl";

            public const string OkButtonText = "OkButtonText";

            public const string PccNewVersionError = "PccNewVersionError";

            public const string PccNewVersionWarning = "PccNewVersionWarning";

            public const string PrintingFailed = "PrintingFailed";

            public const string SaveEnviromentOk = "SaveEnviromentOk";

            public const string UnexpectedError = "UnexpectedError";
        }
    }
}
