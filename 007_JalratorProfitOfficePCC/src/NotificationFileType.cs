namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// Kind of file a notification opens. The numbers are explicit and 5 is not used, so values
    /// must stay fixed.
    /// </summary>
    public enum NotificationFileType
    {

        /// <summary>
        /// Opens an analysis.
        /// </summary>
        View = 1,

        /// <summary>
        /// Opens an analysis in the vieuwer.
        /// </summary>
        Analysis = 2,

        /// <summary>
        /// Opens an analysis in the designer.
        /// </summary>
        AnalysisEdit = 3,

        /// <summary>
        /// Opens an attachment.
        /// </summary>
        Attachment = 4,

        /// <summary>
        ///  Opens a document generation.
        /// </summary>
        DocGen = 6,

        /// <summary>
        /// Opens a document generation in the designer.
        /// </summary>
        DocGenEdit = 7,

        /// <summary>
        /// Opens a fiscal report.
        /// </summary>
        FiscalReport = 8,

    }
}
