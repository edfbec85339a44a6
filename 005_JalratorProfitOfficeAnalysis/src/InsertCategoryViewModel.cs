/*
 * Offers the workbook's own category list as the items to pick in the column-formula insert
 * dialog, and overrides only the dialog's info text, selection label and title.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System.Diagnostics;

    internal class InsertCategoryViewModel : InsertColumnFormulaViewModel
    {
        internal InsertCategoryViewModel(ManagedWorkbook workbook) : base(workbook, workbook.MetaData.Categories)
        {
            // This check runs only in debug builds, so callers must make sure at least one
            // category exists first.
            Debug.Assert(workbook.MetaData.Categories.Count > 0);
        }

        public override string InfoText
        {
            get { return SR.InsertCategoryInfoText; }
        }

        public override string ItemSelectionText
        {
            get { return SR.CategoryToApply; }
        }

        public override string Title
        {
            get { return SR.InsertCategory; }
        }
    }
}
