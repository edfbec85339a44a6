namespace Jalrator.Profit.Office.Addin.Word
{
    using System;

    using Jalrator.Profit.Office.Addin.Client;

    using Microsoft.Office.Tools.Ribbon;

    public partial class ThisAddIn
    {
        ManagedWordApp _managedWordApp;

        /// <summary>
        /// The ribbon starts listening before Initialize reports a document that is open already.
        /// </summary>
        void ThisAddIn_Startup(object sender, EventArgs e)
        {
            _managedWordApp = new ManagedWordApp(Application);
            new AppCommands(_managedWordApp);
            Globals.Ribbons.MainRibbon.Initialize(_managedWordApp);
            _managedWordApp.Initialize();
        }

        void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            _managedWordApp.Dispose();
        }

        /// <summary>
        /// The ribbon lives in the client assembly, where the runtime does not look for ribbons.
        /// </summary>
        protected override IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[] { new MainRibbon(Globals.Factory.GetRibbonFactory()) };
        }

        void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
    }
}
