namespace Jalrator.Profit.Office.PCC {
    using System;
    
    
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
        
        public static string ActivatedComponents {
            get {
                return Keys.GetString(Keys.ActivatedComponents);
            }
        }
        
        public static string AddCommand {
            get {
                return Keys.GetString(Keys.AddCommand);
            }
        }
        
        public static string AddEnvironmentCommand {
            get {
                return Keys.GetString(Keys.AddEnvironmentCommand);
            }
        }
        
        public static string CancelCommand {
            get {
                return Keys.GetString(Keys.CancelCommand);
            }
        }
        
        public static string CantConvertFile {
            get {
                return Keys.GetString(Keys.CantConvertFile);
            }
        }
        
        public static string CheckboxContextMenu {
            get {
                return Keys.GetString(Keys.CheckboxContextMenu);
            }
        }
        
        public static string CheckboxRecordEmail {
            get {
                return Keys.GetString(Keys.CheckboxRecordEmail);
            }
        }
        
        public static string CheckUpdateCommand {
            get {
                return Keys.GetString(Keys.CheckUpdateCommand);
            }
        }
        
        public static string CloseWindow {
            get {
                return Keys.GetString(Keys.CloseWindow);
            }
        }
        
        public static string ConnectedNotMes {
            get {
                return Keys.GetString(Keys.ConnectedNotMes);
            }
        }
        
        public static string DeleteCommand {
            get {
                return Keys.GetString(Keys.DeleteCommand);
            }
        }
        
        public static string Environment {
            get {
                return Keys.GetString(Keys.Environment);
            }
        }
        
        public static string EnvironmentSettings {
            get {
                return Keys.GetString(Keys.EnvironmentSettings);
            }
        }
        
        public static string ExitCommand {
            get {
                return Keys.GetString(Keys.ExitCommand);
            }
        }
        
        public static string HeaderTitle {
            get {
                return Keys.GetString(Keys.HeaderTitle);
            }
        }
        
        public static string InSiteAddress {
            get {
                return Keys.GetString(Keys.InSiteAddress);
            }
        }
        
        public static string NewVersionAvailable {
            get {
                return Keys.GetString(Keys.NewVersionAvailable);
            }
        }
        
        public static string NoConvertableFileFound {
            get {
                return Keys.GetString(Keys.NoConvertableFileFound);
            }
        }
        
        public static string NoPociFile {
            get {
                return Keys.GetString(Keys.NoPociFile);
            }
        }
        
        public static string NoReportFound {
            get {
                return Keys.GetString(Keys.NoReportFound);
            }
        }
        
        public static string NoRights {
            get {
                return Keys.GetString(Keys.NoRights);
            }
        }
        
        public static string NotificationFileNotFound {
            get {
                return Keys.GetString(Keys.NotificationFileNotFound);
            }
        }
        
        public static string PrintingFailed {
            get {
                return Keys.GetString(Keys.PrintingFailed);
            }
        }
        
        public static string RebootChangesVisible {
            get {
                return Keys.GetString(Keys.RebootChangesVisible);
            }
        }
        
        public static string RecordEmail {
            get {
                return Keys.GetString(Keys.RecordEmail);
            }
        }
        
        public static string SaveCommand {
            get {
                return Keys.GetString(Keys.SaveCommand);
            }
        }
        
        public static string SavingSettingsError {
            get {
                return Keys.GetString(Keys.SavingSettingsError);
            }
        }
        
        public static string SettingsCommand {
            get {
                return Keys.GetString(Keys.SettingsCommand);
            }
        }
        
        public static string TabAdvanched {
            get {
                return Keys.GetString(Keys.TabAdvanched);
            }
        }
        
        public static string TabGeneral {
            get {
                return Keys.GetString(Keys.TabGeneral);
            }
        }
        
        public static string Title {
            get {
                return Keys.GetString(Keys.Title);
            }
        }
        
        public static string UnknownFileType {
            get {
                return Keys.GetString(Keys.UnknownFileType);
            }
        }
        
        public static string UpdateAvailable {
            get {
                return Keys.GetString(Keys.UpdateAvailable);
            }
        }
        
        public static string UpdateAvailableCommand {
            get {
                return Keys.GetString(Keys.UpdateAvailableCommand);
            }
        }
        
        public static string UpdateBarText {
            get {
                return Keys.GetString(Keys.UpdateBarText);
            }
        }
        
        public static string UpdateText {
            get {
                return Keys.GetString(Keys.UpdateText);
            }
        }
        
        public static string User {
            get {
                return Keys.GetString(Keys.User);
            }
        }
        
        public static string AnalysisReady(string analysisName) {
            return Keys.GetString(Keys.AnalysisReady, analysisName);
        }
        
        public static string AnalysisReadyEdit(string analysisName) {
            return Keys.GetString(Keys.AnalysisReadyEdit, analysisName);
        }
        
        public static string AttachmentReadyEdit(string attachmentName) {
            return Keys.GetString(Keys.AttachmentReadyEdit, attachmentName);
        }
        
        public static string ConfirmDeleteEmail(string email) {
            return Keys.GetString(Keys.ConfirmDeleteEmail, email);
        }
        
        public static string ConfirmDeleteEnvironmentBody(string enviroment) {
            return Keys.GetString(Keys.ConfirmDeleteEnvironmentBody, enviroment);
        }
        
        public static string ConfirmDeleteEnvironmentHeader(string enviroment) {
            return Keys.GetString(Keys.ConfirmDeleteEnvironmentHeader, enviroment);
        }
        
        public static string DocumentEditReady(string documentName) {
            return Keys.GetString(Keys.DocumentEditReady, documentName);
        }
        
        public static string DocumentReady(string documentName) {
            return Keys.GetString(Keys.DocumentReady, documentName);
        }
        
        public static string ReportEditReady(string reportName) {
            return Keys.GetString(Keys.ReportEditReady, reportName);
        }
        
        public static string ViewReady(string viewName) {
            return Keys.GetString(Keys.ViewReady, viewName);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
        private class Keys {
            private static global::System.Resources.ResourceManager _resourceManager = new global::System.Resources.ResourceManager(typeof(SR));
            
            private static global::System.Globalization.CultureInfo _culture;
            
            public const string ActivatedComponents = "ActivatedComponents";
            public const string AddCommand = "AddCommand";
            public const string AddEnvironmentCommand = "AddEnvironmentCommand";
            public const string AnalysisReady = "AnalysisReady";
            public const string AnalysisReadyEdit = "AnalysisReadyEdit";
            public const string AttachmentReadyEdit = "AttachmentReadyEdit";
            public const string CancelCommand = "CancelCommand";
            public const string CantConvertFile = "CantConvertFile";
            public const string CheckboxContextMenu = "CheckboxContextMenu";
            public const string CheckboxRecordEmail = "CheckboxRecordEmail";
            public const string CheckUpdateCommand = "CheckUpdateCommand";
            public const string CloseWindow = "CloseWindow";
            public const string ConfirmDeleteEmail = "ConfirmDeleteEmail";
            public const string ConfirmDeleteEnvironmentBody = "ConfirmDeleteEnvironmentBody";
            public const string ConfirmDeleteEnvironmentHeader = "ConfirmDeleteEnvironmentHeader";
            public const string ConnectedNotMes = "ConnectedNotMes";
            public const string DeleteCommand = "DeleteCommand";
            public const string DocumentEditReady = "DocumentEditReady";
            public const string DocumentReady = "DocumentReady";
            public const string Environment = "Environment";
            public const string EnvironmentSettings = "EnvironmentSettings";
            public const string ExitCommand = "ExitCommand";
            public const string HeaderTitle = "HeaderTitle";
            public const string InSiteAddress = "InSiteAddress";
            public const string NewVersionAvailable = "NewVersionAvailable";
            public const string NoConvertableFileFound = "NoConvertableFileFound";
            public const string NoPociFile = "NoPociFile";
            public const string NoReportFound = "NoReportFound";
            public const string NoRights = "NoRights";
            public const string NotificationFileNotFound = "NotificationFileNotFound";
            public const string PrintingFailed = "PrintingFailed";
            public const string RebootChangesVisible = "RebootChangesVisible";
            public const string RecordEmail = "RecordEmail";
            public const string ReportEditReady = "ReportEditReady";
            public const string SaveCommand = "SaveCommand";
            public const string SavingSettingsError = "SavingSettingsError";
            public const string SettingsCommand = "SettingsCommand";
            public const string TabAdvanched = "TabAdvanched";
            public const string TabGeneral = "TabGeneral";
            public const string Title = "Title";
            public const string UnknownFileType = "UnknownFileType";
            public const string UpdateAvailable = "UpdateAvailable";
            public const string UpdateAvailableCommand = "UpdateAvailableCommand";
            public const string UpdateBarText = "UpdateBarText";
            public const string UpdateText = "UpdateText";
            public const string User = "User";
            public const string ViewReady = "ViewReady";
            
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
}
