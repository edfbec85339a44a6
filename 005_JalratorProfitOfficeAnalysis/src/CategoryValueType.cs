namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Type of the values a category compares the source column with.
    /// </summary>
    internal enum CategoryValueType
    {
        Numeric = 0,
        Text = 1,
        Date = 2
    }
}
