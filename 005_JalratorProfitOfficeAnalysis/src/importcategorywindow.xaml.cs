/*
 * Code-behind for a dialog over an ImportCategoryViewModel that, on OK, applies the import through
 * ExceptionHandler.Handle. The dialog closes with a true DialogResult only when Handle returns
 * true, and otherwise stays open.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for ImportCategoryWindow.xaml
    /// </summary>
    public partial class ImportCategoryWindow : Window {
        private ImportCategoryViewModel _importCategoryViewModel;

        public ImportCategoryWindow() {
            InitializeComponent();
        }

        public ImportCategoryWindow(ImportCategoryViewModel importCategoryViewModel) {
            _importCategoryViewModel = importCategoryViewModel;

            this.DataContext = this._importCategoryViewModel;

            InitializeComponent();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e) {
            // Cancel closes without setting DialogResult, so Apply is never called on this path.
            this.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            var ok = ExceptionHandler.Handle(() => _importCategoryViewModel.Apply());
            if (ok) {
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
