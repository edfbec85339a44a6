namespace Jalrator.Profit.Office.Addin.Outlook
{
  /// <summary>
  /// ManagedOutlookApp: the events of the captured explorer.
  /// </summary>
  internal partial class ManagedOutlookApp
  {
    /// <summary>
    /// ConnectEvents.
    /// </summary>
    /// <param name="connect">true to hook, false to unhook.</param>
    private void ConnectEvents(bool connect)
    {
      if (connect)
      {
        this._activeExplorer.SelectionChange += this.NativeExplorer_SelectionChange;
      }
      else
      {
        this._activeExplorer.SelectionChange -= this.NativeExplorer_SelectionChange;
      }
    }
  }
}
