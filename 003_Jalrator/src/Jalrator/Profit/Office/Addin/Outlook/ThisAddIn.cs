namespace Jalrator.Profit.Office.Addin.Outlook
{
  using System;
  using Jalrator.Profit.Office.Addin.Outlook.UI.XML;

  /// <summary>
  /// ThisAddIn.
  /// </summary>
  public partial class ThisAddIn
  {
    /// <summary>
    /// MainRibbon.
    /// </summary>
    private MainRibbon _mainRibbon;

    /// <summary>
    /// ManagedOutlookApp.
    /// </summary>
    private ManagedOutlookApp _managedOutlookApp;

    /// <summary>
    /// CreateRibbonExtensibilityObject: one ribbon XML for the Explorer, Read and Compose windows.
    /// </summary>
    /// <returns>Ribbon.</returns>
    protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
    {
      this._mainRibbon = new MainRibbon();
      return this._mainRibbon;
    }

    /// <summary>
    /// ThisAddIn_Startup.
    /// </summary>
    /// <param name="sender">sender.</param>
    /// <param name="e">e.</param>
    private void ThisAddIn_Startup(object sender, EventArgs e)
    {
      this._managedOutlookApp = new ManagedOutlookApp(this.Application);
      new OutlookAppCommands(this._managedOutlookApp);
    }

    /// <summary>
    /// ThisAddIn_Shutdown.
    /// </summary>
    /// <param name="sender">sender.</param>
    /// <param name="e">e.</param>
    private void ThisAddIn_Shutdown(object sender, EventArgs e)
    {
      this._mainRibbon?.Ribbon_Shutdown(null);
      this._managedOutlookApp?.Dispose();
    }

    /// <summary>
    /// InternalStartup.
    /// </summary>
    private void InternalStartup()
    {
      this.Startup += this.ThisAddIn_Startup;
      this.Shutdown += this.ThisAddIn_Shutdown;
    }
  }
}
