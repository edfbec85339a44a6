namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// One range of a category: values from MinValue2 up to the next item's minimum get
    /// Description; a null minimum is the item for empty cells.
    /// </summary>
    internal class CategoryItem
    {
        public string Description { get; set; }

        public CatValue MinValue2 { get; set; }
    }
}
