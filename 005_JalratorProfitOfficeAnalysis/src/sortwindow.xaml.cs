using System.Windows;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for SortWindow.xaml
    /// </summary>
    internal partial class SortWindow : Window {
        private SortViewModel _viewModel;

        public SortWindow(SortViewModel viewModel) {
            _viewModel = viewModel;

            this.DataContext = _viewModel;

            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            // The sort columns are stored in the metadata before the dialog closes with a true
            // result; the caller then sorts the sheet.
            var ok = ExceptionHandler.Handle(() => _viewModel.ApplyChanges());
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
