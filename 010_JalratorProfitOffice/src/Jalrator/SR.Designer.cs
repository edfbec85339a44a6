#pragma warning disable 1591


namespace Jalrator {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
    internal class SR {
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return global::Jalrator.SR.Keys.Culture;
            }
            set {
                global::Jalrator.SR.Keys.Culture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Documents that are stored in the legacy format are converted and saved in the current file format..
        /// </summary>
        public static string LagacyFormatNeedsConversion {
            get {
                return global::Jalrator.SR.Keys.GetString("LagacyFormatNeedsConversion");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preceding Error.
        /// </summary>
        public static string PrecedingError {
            get {
                return global::Jalrator.SR.Keys.GetString("PrecedingError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preceding Errors.
        /// </summary>
        public static string PrecedingErrors {
            get {
                return global::Jalrator.SR.Keys.GetString("PrecedingErrors");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred: .
        /// </summary>
        public static string UnexpectedError {
            get {
                return global::Jalrator.SR.Keys.GetString("UnexpectedError");
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
        private class Keys {
            
            private static global::System.Globalization.CultureInfo _culture;
            
            private static global::System.Resources.ResourceManager _resourceManager = new global::System.Resources.ResourceManager(typeof(global::Jalrator.SR));
            
            private Keys() {
            }
            
            /// <summary>
            /// Gets or sets the culture.
            /// </summary>
            public static global::System.Globalization.CultureInfo Culture {
                get {
                    return _culture;
                }
                set {
                    _culture = value;
                }
            }
            
            /// <summary>
            /// Looks up a localized string similar to Documents that are stored in the legacy format are converted and saved in the current file format..
            /// </summary>
            public const string LagacyFormatNeedsConversion = "LagacyFormatNeedsConversion";
            
            /// <summary>
            /// Looks up a localized string similar to Preceding Error.
            /// </summary>
            public const string PrecedingError = "PrecedingError";
            
            /// <summary>
            /// Looks up a localized string similar to Preceding Errors.
            /// </summary>
            public const string PrecedingErrors = "PrecedingErrors";
            
            /// <summary>
            /// Looks up a localized string similar to An unexpected error occurred: .
            /// </summary>
            public const string UnexpectedError = "UnexpectedError";
            
            /// <summary>
            /// Gets a localized string from a resource key.
            /// </summary>
            /// <param name="key">
            /// The key from which to get a localized string.
            /// </param>
            /// <returns>
            /// The localized string corresponding to the given key.
            /// </returns>
            public static string GetString(string key) {
                return _resourceManager.GetString(key, _culture);
            }
        }
    }
}
#pragma warning restore 1591
