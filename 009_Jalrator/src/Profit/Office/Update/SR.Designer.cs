    
namespace Jalrator.Profit.Office.Update {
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
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string CheckForUpdates {
            get {
                return Keys.GetString(Keys.CheckForUpdates);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string CheckingUpdates {
            get {
                return Keys.GetString(Keys.CheckingUpdates);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string CheckUpdate {
            get {
                return Keys.GetString(Keys.CheckUpdate);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string DownloadCommand {
            get {
                return Keys.GetString(Keys.DownloadCommand);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string DownloadCommandDescription {
            get {
                return Keys.GetString(Keys.DownloadCommandDescription);
            }
        }

        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string DownloadedFilesProgress(string done, string todo) {
            return Keys.GetString(Keys.DownloadedFilesProgress, done, todo);
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string LastChecked(string updated) {
            return Keys.GetString(Keys.LastChecked, updated);
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string NewVersionAvailable {
            get {
                return Keys.GetString(Keys.NewVersionAvailable);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string NoConnectedEnv {
            get {
                return Keys.GetString(Keys.NoConnectedEnv);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string Today {
            get {
                return Keys.GetString(Keys.Today);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string UpdateAvailable {
            get {
                return Keys.GetString(Keys.UpdateAvailable);
            }
        }
        
        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string ValidatingFile {
            get {
                return Keys.GetString(Keys.ValidatingFile);
            }
        }

        /// <summary>
        ///   Returns the formatted resource string.
        /// </summary>
        public static string ValidatingFileFailed {
            get {
                return Keys.GetString(Keys.ValidatingFileFailed);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
        private class Keys {
            
            private static global::System.Resources.ResourceManager _resourceManager = new global::System.Resources.ResourceManager(typeof(SR));

            private static global::System.Globalization.CultureInfo _culture;
            
            public const string CheckForUpdates = "CheckForUpdates";
            
            public const string CheckingUpdates = "CheckingUpdates";
            
            public const string CheckUpdate = "CheckUpdate";
            
            public const string DownloadCommand = "DownloadCommand";
            
            public const string DownloadCommandDescription = "DownloadCommandDescription";
            
            public const string DownloadedFilesProgress = "DownloadedFilesProgress";
            
            public const string LastChecked = "LastChecked";
            
            public const string NewVersionAvailable = "NewVersionAvailable";
            
            public const string NoConnectedEnv = "NoConnectedEnv";
            
            public const string Today = "Today";
            
            public const string UpdateAvailable = "UpdateAvailable";
            
            public const string ValidatingFile = "ValidatingFile";
            
            public const string ValidatingFileFailed = "ValidatingFileFailed";

            // Methods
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
            
            public static string GetString(string key)
            {
                return _resourceManager.GetString(key, _culture);
            }
        }
    }
}
