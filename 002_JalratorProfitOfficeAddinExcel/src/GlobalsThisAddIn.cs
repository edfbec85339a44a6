namespace Jalrator.Profit.Office.Addin.Excel
{
    using System.Diagnostics;

    using Microsoft.Office.Tools.Excel;

    [DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        [DebuggerNonUserCode()]
        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return _ThisAddIn;
            }
            set
            {
                if ((_ThisAddIn == null))
                {
                    _ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        private static ApplicationFactory _factory;

        internal static ApplicationFactory Factory
        {
            [DebuggerNonUserCode()]
            get
            {
                return _factory;
            }
            [DebuggerNonUserCode()]
            set
            {
                if (_factory == null)
                {
                    _factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        [DebuggerNonUserCode()]
        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if ((_ThisRibbonCollection == null))
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
    }
}
