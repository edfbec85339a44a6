using System.Windows;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for CategoryWindow.xaml
    /// </summary>
    internal partial class CategoryWindow : Window {
        private CategoryViewModel _viewModel;

        public CategoryWindow(CategoryViewModel viewModel) {
            _viewModel = viewModel;

            this.DataContext = _viewModel;

            InitializeComponent();
        }

        private void rangeButton_Click(object sender, RoutedEventArgs e) {
            // The range window's Apply replaces the items with ranges from smallest to largest value.
            new InsertRangeWindow(new InsertRangeViewModel(_viewModel)).ShowAppDialog(this);
        }

        private void importButton_Click(object sender, RoutedEventArgs e) {
            // Another category of the workbook is picked and its items copied into this one.
            new ImportCategoryWindow(new ImportCategoryViewModel(_viewModel)).ShowAppDialog(this);
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            // Apply validates and writes the category; on failure the dialog stays open.
            var ok = ExceptionHandler.Handle(() => _viewModel.Apply());
            if (ok) {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
