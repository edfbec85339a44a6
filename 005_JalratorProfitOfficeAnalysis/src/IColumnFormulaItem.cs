namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// An item that can be inserted as a calculation column: '#' in Formula stands for the cell
    /// of the source column in the same row.
    /// </summary>
    internal interface IColumnFormulaItem
    {
        string Description { get; }

        string Formula { get; }
    }
}
