namespace Jalrator.Profit.Office.Analysis
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using Jalrator.Profit.Office.Client;

    /// <summary>
    /// Lets users add, edit and delete the workbook's categories, keeping a sorted view in step
    /// with the metadata and rewriting the category file after every change.
    /// </summary>
    internal class CategoryMaintenanceViewModel : ViewModelBase
    {
        private ManagedWorkbook _workbook;
        private ListCollectionView _categories;
        private ViewModelProperty<bool> _hasCurrentItem;

        internal CategoryMaintenanceViewModel(ManagedWorkbook workbook)
        {
            _hasCurrentItem = CreateProperty(() => HasCurrentItem);

            _workbook = workbook;

            // Get a sorted collection of all the categories.
            _categories = new ListCollectionView(_workbook.MetaData.Categories);
            // Sorting by description ignoring case, so the order shown does not follow the order
            // of the metadata list.
            _categories.CustomSort = new CustomComparer<Category>((a, b) => a.Description.CompareAnyCase(b.Description));
            // HasCurrentItem is recomputed on every selection change so commands bound to it
            // enable or disable themselves.
            _categories.CurrentChanged += Categories_CurrentChanged;

            // The view may start with or without a current item, so the flag is set once here
            // before any event fires.
            ValidateHasCurrentItem();
        }

        public void AddCategory(Window owner = null)
        {
            // Create a new, empty category.
            var category = new Category(CategoryValueType.Numeric);
            // The finally block disposes the category unless ownership passed to the workbook, so
            // a cancelled or failing dialog never leaves it undisposed.
            try
            {
                // Create a view model for the category.
                var detailViewModel = new CategoryViewModel(_workbook, category, true);

                // Create a window that contains the view for the category.
                var detailWindow = new CategoryWindow(detailViewModel);

                // Show the detail window and add the category to the workbook if the user
                // clicks OK.
                if (detailWindow.ShowAppDialog(owner))
                {
                    // Remember the new category.
                    var newCategory = category;

                    // Add the new category to the workbook.
                    _workbook.MetaData.Categories.Add(category);
                    // Clearing the local marks ownership as handed over; the finally block then
                    // skips disposal.
                    category = null;

                    // Save the metadata categories to file.
                    _workbook.WriteMetaData(AdminDataSerializationType.Categories);

                    // Add the new category and make it the current item.
                    _categories.Refresh();
                    // MoveCurrentTo must follow Refresh, because the new item is not in the view
                    // until the view rebuilds.
                    _categories.MoveCurrentTo(newCategory);
                }
            }
            finally
            {
                // Dispose the new category if it was not added to the workbook. If it was added
                // we don't want to dispose it!
                if (category != null)
                {
                    category.Dispose();
                }
            }
        }

        public void DeleteCategory()
        {
            // Get the currently selected category;
            var category = CurrentCategory;
            if (category != null &&
                MessageBox.Show(SR.AreYouSureToRemoveCategory, SR.RemoveCategory,
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Remember the current index.
                var currentIndex = _categories.CurrentPosition;

                // Remove the category from the workbook.
                _workbook.MetaData.Categories.Remove(category);

                // Save the metadata categories to file.
                _workbook.WriteMetaData(AdminDataSerializationType.Categories);

                // Remove the item from the list.
                _categories.Refresh();
                // After removing the last item the old position is past the end; clamping selects
                // the new last item. With an empty list this gives -1, leaving no current item.
                currentIndex = Math.Min(currentIndex, _categories.Count - 1);
                _categories.MoveCurrentToPosition(currentIndex);
            }
        }

        public void EditCategory(Window owner = null)
        {
            // Get the currently selected category.
            var category = CurrentCategory;
            if (category != null)
            {
                // Create a view model for the category.
                var detailViewModel = new CategoryViewModel(_workbook, category, false);

                // Create a window that contains the view for the category.
                var detailWindow = new CategoryWindow(detailViewModel);

                // Show the detail window and refresh the list if the user clicks OK.
                if (detailWindow.ShowAppDialog(owner))
                {
                    // An edit may change the description, so the view is re-sorted and the same
                    // category selected again at its new position.
                    _categories.Refresh();
                    _categories.MoveCurrentTo(category);

                    // Save the metadata categories to file.
                    _workbook.WriteMetaData(AdminDataSerializationType.Categories);
                }
            }
        }

        public ListCollectionView Categories
        {
            get { return _categories; }
        }

        public bool HasCurrentItem
        {
            get { return _hasCurrentItem.Value; }
            set { _hasCurrentItem.Value = value; }
        }

        internal Category CurrentCategory
        {
            // Null when nothing is selected; callers test for null before acting.
            get { return (Category)_categories.CurrentItem; }
        }

        internal ManagedWorkbook Workbook
        {
            get { return _workbook; }
        }

        #region ## Event handlers

        private void Categories_CurrentChanged(object sender, EventArgs e)
        {
            ValidateHasCurrentItem();
        }

        #endregion

        #region ## Private methods

        private void ValidateHasCurrentItem()
        {
            HasCurrentItem = _categories.CurrentItem != null;
        }

        #endregion ## Private methods
    }
}
