namespace Jalrator.Profit.Office.Addin.Excel
{
    using Jalrator.Profit.Office.Addin.Client;

    internal partial class ManagedWorkbook
    {
        /// <summary>
        /// The Profit link read from the workbook's document properties; null for a workbook that
        /// is not in Profit yet.
        /// </summary>
        public DocumentSettings DocumentSettings { get; set; }
    }
}
