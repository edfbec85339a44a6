namespace Jalrator.Profit.Office.PCC {
    using System;
    
    
    /// <summary>
    /// The tray icons (blank placeholder images). The class stands in namespace
    /// Jalrator.Profit.Office.PCC so that ProcessIcon's "Resources." finds it before 011's
    /// Jalrator.Resources namespace. The icons are kept as bytes, which the SDK build embeds
    /// without a serializer.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalrator.Profit.Office.PCC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Icon PROFIT_16px {
            get {
                object obj = ResourceManager.GetObject("PROFIT_16px", resourceCulture);
                return new System.Drawing.Icon(new System.IO.MemoryStream((byte[])obj));
            }
        }
        
        internal static System.Drawing.Icon PROFIT_16px_ERR {
            get {
                object obj = ResourceManager.GetObject("PROFIT_16px_ERR", resourceCulture);
                return new System.Drawing.Icon(new System.IO.MemoryStream((byte[])obj));
            }
        }
    }
}
