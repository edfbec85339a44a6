using System.Windows;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for InsertRangeWindow.xaml
    /// </summary>
    internal partial class InsertRangeWindow : Window {
        private InsertRangeViewModel _viewModel;

        public InsertRangeWindow(InsertRangeViewModel viewModel) {
            _viewModel = viewModel;

            this.DataContext = _viewModel;

            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            // Apply validates the values and fills the category's items; on failure the dialog
            // stays open.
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
