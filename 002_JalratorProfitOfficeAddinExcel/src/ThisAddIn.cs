namespace Jalrator.Profit.Office.Addin.Excel
{
    using System;

    using Jalrator.Profit.Office.Addin.Client;

    using Microsoft.Office.Tools.Ribbon;

    public partial class ThisAddIn
    {
        ManagedExcelApp _managedExcelApp;

        /// <summary>
        /// The ribbon starts listening before Initialize reports a workbook that is open already.
        /// </summary>
        void ThisAddIn_Startup(object sender, EventArgs e)
        {
            _managedExcelApp = new ManagedExcelApp(Application);
            new AppCommands(_managedExcelApp);
            Globals.Ribbons.MainRibbon.Initialize(_managedExcelApp);
            _managedExcelApp.Initialize();
        }

        void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            _managedExcelApp.Dispose();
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
