namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// A predefined formula offered for a calculation column; '#' in Formula stands for the cell
    /// of the source column.
    /// </summary>
    internal class CustomFormulaItem : IColumnFormulaItem
    {
        public string Description { get; set; }

        public string Formula { get; set; }
    }
}
