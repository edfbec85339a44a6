namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Sort direction of a sort column.
    /// </summary>
    internal enum SortOrder
    {
        Ascending = 0,
        Descending = 1
    }
}
