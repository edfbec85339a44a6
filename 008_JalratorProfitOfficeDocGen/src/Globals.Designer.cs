namespace Jalrator.Profit.Office.DocGen {
    using System;
    
    
    /// <summary>
    ///   Provides access to Visual Studio Tools for Office designer-generated globals.  Do not remove or modify this
    ///   class, or any properties in it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed partial class Globals {
        
        private Globals() {
        }
        
        /// <summary>
        ///   Gets the current instance of ThisAddIn for the current document.
        /// </summary>
        internal static ThisAddIn ThisAddIn {
            get {
                return _ThisAddIn;
            }
            set {
                if ((_ThisAddIn == null)) {
                    _ThisAddIn = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        private static global::Microsoft.Office.Tools.Word.ApplicationFactory _factory;
        
        /// <summary>
        ///   Gets an object that can be used to add controls to the host item.
        /// </summary>
        internal static global::Microsoft.Office.Tools.Word.ApplicationFactory Factory {
            get {
                return _factory;
            }
            set {
                if ((_factory == null)) {
                    _factory = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        /// <summary>
        ///   Retrieves the ribbon classes that were added to the project.
        /// </summary>
        internal static ThisRibbonCollection Ribbons {
            get {
                if ((null == _ThisRibbonCollection)) {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
    }
}
