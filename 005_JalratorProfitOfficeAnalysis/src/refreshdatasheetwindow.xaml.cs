/*
 * Code-behind for a dialog bound to a RefreshDataSheetViewModel. Its OK button runs Apply through
 * ExceptionHandler.Handle and closes with a true DialogResult only when that returns true, so a
 * failed apply leaves the dialog open.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for RefreshDataSheetWindow.xaml
    /// </summary>
    public partial class RefreshDataSheetWindow : Window {
        private RefreshDataSheetViewModel _viewModel;

        public RefreshDataSheetWindow() {
            InitializeComponent();
        }

        internal RefreshDataSheetWindow(RefreshDataSheetViewModel viewModel) {
            _viewModel = viewModel;

            this.DataContext = _viewModel;

            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            var ok = ExceptionHandler.Handle(() => _viewModel.Apply());
            if (ok) {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e) {
            // Closes without setting DialogResult and without calling Apply.
            this.Close();
        }
    }
}
