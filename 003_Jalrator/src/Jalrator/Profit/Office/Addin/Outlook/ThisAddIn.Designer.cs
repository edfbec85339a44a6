namespace Jalrator.Profit.Office.Addin.Outlook
{
  /// <summary>
  /// ThisAddIn: the designer part, through which the VSTO runtime starts the add-in.
  /// </summary>
  [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
  public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
  {
    /// <summary>
    /// Application.
    /// </summary>
    internal Microsoft.Office.Interop.Outlook.Application Application;

    /// <summary>
    /// Initializes a new instance of the ThisAddIn class.
    /// </summary>
    /// <param name="factory">factory.</param>
    /// <param name="serviceProvider">serviceProvider.</param>
    public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, System.IServiceProvider serviceProvider)
      : base(factory, serviceProvider, "AddIn", "ThisAddIn")
    {
      Globals.Factory = factory;
    }

    /// <summary>
    /// Initialize.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
      Globals.ThisAddIn = this;
    }

    /// <summary>
    /// FinishInitialization.
    /// </summary>
    protected override void FinishInitialization()
    {
      this.InternalStartup();
      this.OnStartup();
    }
  }

  /// <summary>
  /// Globals.
  /// </summary>
  internal sealed partial class Globals
  {
    private static ThisAddIn _ThisAddIn;

    private static Microsoft.Office.Tools.Outlook.Factory _factory;

    private Globals()
    {
    }

    internal static ThisAddIn ThisAddIn
    {
      get { return _ThisAddIn; }
      set { _ThisAddIn = value; }
    }

    internal static Microsoft.Office.Tools.Outlook.Factory Factory
    {
      get { return _factory; }
      set { _factory = value; }
    }
  }
}
