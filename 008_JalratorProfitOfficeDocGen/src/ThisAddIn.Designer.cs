namespace Jalrator.Profit.Office.DocGen
{
    using System.Diagnostics;

    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Word.Application Application;

        [DebuggerNonUserCode()]
        public ThisAddIn(Microsoft.Office.Tools.Word.ApplicationFactory factory, System.IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory;
        }

        [DebuggerNonUserCode()]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Word.Application>(typeof(Microsoft.Office.Interop.Word.Application), "Application");
            Globals.ThisAddIn = this;
        }

        [DebuggerNonUserCode()]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }
    }

    internal sealed partial class Globals
    {
        private static ThisAddIn _ThisAddIn;

        private static ThisRibbonCollection _ThisRibbonCollection;
    }
}
