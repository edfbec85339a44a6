namespace Jalrator.Profit.Office.Analysis.Client;

/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
internal class SR {
    
    public static global::System.Globalization.CultureInfo Culture {
        get {
            return Keys.Culture;
        }
        set {
            Keys.Culture = value;
        }
    }
    
    public static string AnalysisDescriptionNotFound(string description) {
        return Keys.GetString("AnalysisDescriptionNotFound", new object[] {description});
    }
    
    public static string AnalysisStartupTimeout(int seconds) {
        return Keys.GetString("AnalysisStartupTimeout", new object[] {seconds});
    }
    
    public static string CanNotStartAnalysisWithHandler {
        get {
            return Keys.GetString("CanNotStartAnalysisWithHandler");
        }
    }
    
    public static string FailedRetrievingDataFromServer {
        get {
            return Keys.GetString("FailedRetrievingDataFromServer");
        }
    }
    
    public static string GeneralConnectionError {
        get {
            return Keys.GetString("GeneralConnectionError");
        }
    }
    
    public static string NoWebservicesUrlSpecified {
        get {
            return Keys.GetString("NoWebservicesUrlSpecified");
        }
    }
    
    public static string UnsupportedExcelVersion(int version) {
        return Keys.GetString("UnsupportedExcelVersion", new object[] {version});
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
    private class Keys {
        
        public const string AnalysisDescriptionNotFound = "AnalysisDescriptionNotFound";
        
        public const string AnalysisStartupTimeout = "AnalysisStartupTimeout";
        
        public const string CanNotStartAnalysisWithHandler = "CanNotStartAnalysisWithHandler";
        
        public const string FailedRetrievingDataFromServer = "FailedRetrievingDataFromServer";
        
        public const string GeneralConnectionError = "GeneralConnectionError";
        
        public const string NoWebservicesUrlSpecified = "NoWebservicesUrlSpecified";
        
        public const string UnsupportedExcelVersion = "UnsupportedExcelVersion";
        private static global::System.Resources.ResourceManager _resourceManager = new global::System.Resources.ResourceManager(typeof(SR));
        
        private static global::System.Globalization.CultureInfo _culture;
        
        private Keys() {
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _culture;
            }
            set {
                _culture = value;
            }
        }
        
        public static string GetString(string key, params object[] args) {
            return string.Format(_resourceManager.GetString(key, _culture), args);
        }
        
        public static string GetString(string key) {
            return _resourceManager.GetString(key, _culture);
        }
    }
}
