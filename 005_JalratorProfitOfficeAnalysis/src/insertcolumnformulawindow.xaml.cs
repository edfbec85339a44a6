/*
 * Code-behind for a dialog bound to an InsertColumnFormulaViewModel. OK runs Apply through
 * ExceptionHandler.Handle and closes with a true DialogResult only when that returns true, while
 * Cancel closes without applying.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for InsertColumnFormulaWindow.xaml
    /// </summary>
    public partial class InsertColumnFormulaWindow : Window {
        private InsertColumnFormulaViewModel _viewModel;

        public InsertColumnFormulaWindow() {
            InitializeComponent();
        }

        internal InsertColumnFormulaWindow(InsertColumnFormulaViewModel viewModel) {
            _viewModel = viewModel;

            this.DataContext = _viewModel;

            InitializeComponent();

            // Must follow InitializeComponent, which creates infoControl. The text is copied once
            // here, so this line does not pick up later changes to InfoText.
            this.infoControl.Text = _viewModel.InfoText;
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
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
