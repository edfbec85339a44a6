/*
 * Ties the add-in's lifetime to Word's. At startup it installs the exception handler, builds the
 * Word wrapper, then the commands and the ribbon over it, and only then scans the documents
 * already open. At shutdown it disposes the commands before the wrapper they were built from.
 */
namespace Jalrator.Profit.Office.DocGen
{
    using System;

    using Microsoft.Office.Tools.Ribbon;

    public partial class ThisAddIn
    {
        ManagedWordApp _managedWordApp;
        Commands _commands;

        internal ManagedWordApp ManagedWordApp
        {
            get { return _managedWordApp; }
        }

        /// <summary>
        /// The commands and the ribbon listen before the documents that are open already are picked
        /// up.
        /// </summary>
        void ThisAddIn_Startup(object sender, EventArgs e)
        {
            ExceptionHandler.Handler = new ExceptionHandlerChain(new ExceptionHandlerEventLog(), new ExceptionHandlerWpf(SR.ApplicationTitle));

            _managedWordApp = new ManagedWordApp(Application);
            _commands = new Commands(_managedWordApp);
            Globals.Ribbons.MainRibbon.Initialize(_managedWordApp);
            _managedWordApp.Initialize();
        }

        void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            // This is the reverse of the creation order, since the commands were constructed from
            // the ManagedWordApp.
            Disposer.Dispose(ref _commands);
            Disposer.Dispose(ref _managedWordApp);
        }

        /// <summary>
        /// The designer ribbon of this add-in.
        /// </summary>
        protected override IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[] { new MainRibbon() };
        }

        /// <summary>
        /// FinishInitialization calls this before OnStartup, so both handlers are attached by the
        /// time Startup fires.
        /// </summary>
        void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
    }
}
