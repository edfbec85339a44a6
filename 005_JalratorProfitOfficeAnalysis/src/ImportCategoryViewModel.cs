namespace Jalrator.Profit.Office.Analysis
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Lets the user pick another category whose settings are copied into the category being
    /// edited.
    /// </summary>
    public class ImportCategoryViewModel
    {
        private ListCollectionView _categories;
        private CategoryViewModel _targetCategory;

        internal ImportCategoryViewModel(CategoryViewModel targetCategory)
        {
            _targetCategory = targetCategory;

            // Obtain all the categories except the target category (we cannot import a category
            // onto itself).
            var filteredCategories = _targetCategory.Workbook.MetaData.Categories.
                Where(i => i != targetCategory.Category).ToList();
            // The view wraps a snapshot list, so categories added to the workbook later do not
            // appear here.
            _categories = new ListCollectionView(filteredCategories);
        }

        public void Apply()
        {
            // Get selected category.
            var sourceCategory = _categories.CurrentItem as Category;
            // With no other category, or none selected, CurrentItem is null and the import cannot
            // proceed.
            if (sourceCategory == null)
                throw new Exception("There is no category available");

            // Apply the category onto the target category.
            _targetCategory.Import(sourceCategory);
        }

        public ListCollectionView Categories
        {
            get { return _categories; }
        }
    }
}
