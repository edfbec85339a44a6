namespace Jalrator.Profit.Office.Addin.Outlook
{
  using System;

  /// <summary>
  /// SelectionChangedEventArgs.
  /// </summary>
  public class SelectionChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the SelectionChangedEventArgs class.
    /// </summary>
    /// <param name="mailItemSelected">Whether the first selected item is a mail.</param>
    public SelectionChangedEventArgs(bool mailItemSelected)
    {
      this.MailItemSelected = mailItemSelected;
    }

    /// <summary>
    /// Gets a value indicating whether the first selected item is a mail.
    /// </summary>
    public bool MailItemSelected { get; private set; }
  }
}
