namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// View model of RefreshDataSheetWindow, which only applies it; nothing opens that window.
    /// </summary>
    internal class RefreshDataSheetViewModel : ViewModelBase
    {
    }
}
