/*
 * Wraps the Outlook application and the explorer that is active when it is built. Changes to that
 * explorer's selection become a SelectionChanged event saying whether the first selected item is a
 * mail. The constructor connects the events, and Dispose disconnects them before releasing both
 * COM objects. The finalizer's Dispose(false) releases nothing.
 */
namespace Jalrator.Profit.Office.Addin.Outlook
{
  using System;
  using System.Runtime.InteropServices;
  using Jalrator.Profit.Office.Client;

  internal partial class ManagedOutlookApp : IDisposable
  {
    /// <summary>
    /// NativeApplication.
    /// </summary>
    private Microsoft.Office.Interop.Outlook.Application _nativeApplication;

    /// <summary>
    /// ActiveExplorer.
    /// </summary>
    private readonly Microsoft.Office.Interop.Outlook.Explorer _activeExplorer;

    /// <summary>
    /// ItemSelectionChanged.
    /// </summary>
    public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

    /// <summary>
    /// Dispose.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);

      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// ~ManagedOutlookApp.
    /// </summary>
    ~ManagedOutlookApp()
    {
      this.Dispose(false);
    }

    /// <summary>
    /// Initializes a new instance of the ManagedOutlookApp class.
    /// </summary>
    /// <param name="nativeApplication">nativeApplication.</param>
    public ManagedOutlookApp(Microsoft.Office.Interop.Outlook.Application nativeApplication)
    {
      this._nativeApplication = nativeApplication;
      // The explorer is captured once, and every later selection query goes through this same
      // object.
      this._activeExplorer = nativeApplication.ActiveExplorer();
      this.ConnectEvents(true);
    }

    /// <summary>
    /// Dispose.
    /// </summary>
    /// <param name="disposing">disposing.</param>
    protected void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Events are disconnected before the COM objects are released, so the handler cannot run
        // against released references.
        this.ConnectEvents(false);
        MarshalHelper.Release(this._nativeApplication);
        MarshalHelper.Release(this._activeExplorer);
        // Only the application reference is cleared, because the explorer field is readonly.
        this._nativeApplication = null;
      }
    }

    /// <summary>
    /// Func.
    /// </summary>
    /// <param name="environmentId">environmentId.</param>
    /// <returns>Setting.</returns>
    public EnvironmentSetting GetEnvironmentSettings(string environmentId)
    {
      // Reads the shared SettingsManager singleton and uses no state of this instance.
      return SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId);
    }

    /// <summary>
    /// NativeExplorer_SelectionChange.
    /// </summary>
    private void NativeExplorer_SelectionChange()
    {
      var folder = this._activeExplorer.CurrentFolder;
      // Folders whose default item type is not mail raise no event, so subscribers keep the last
      // state they saw.
      if (folder.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olMailItem)
      {
        if (this._activeExplorer.Selection.Count > 0)
        {
          // Outlook selections are indexed from 1, and only the first selected item decides the
          // result.
          var mailItem = this._activeExplorer.Selection[1] as Microsoft.Office.Interop.Outlook.MailItem;
          if (mailItem != null)
          {
            this.OnSelectionChanged(new SelectionChangedEventArgs(true));
            MarshalHelper.Release(mailItem);
          }
          else
          {
            this.OnSelectionChanged(new SelectionChangedEventArgs(false));
          }
        }
        else
        {
          this.OnSelectionChanged(new SelectionChangedEventArgs(false));
        }
      }

      // The folder is released on every path, whether or not an event was raised.
      MarshalHelper.Release(folder);
    }

    /// <summary>
    /// OnSelectionChanged.
    /// </summary>
    /// <param name="e">SelectionChangedEventArgs.</param>
    public void OnSelectionChanged(SelectionChangedEventArgs e)
    {
      // When there are no subscribers, nothing happens.
      this.SelectionChanged?.Invoke(this, e);
    }
  }
}
