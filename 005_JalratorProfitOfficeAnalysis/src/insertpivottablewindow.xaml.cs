/*
 * Code-behind for a dialog over an InsertPivotTableViewModel. OK runs Apply through
 * ExceptionHandler.Handle and closes with a true DialogResult only on success, while Cancel and
 * the Escape key close it without applying. Once loaded, the window's height is fixed at its
 * laid-out size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for InsertPivotTableWindow.xaml
    /// </summary>
    internal partial class InsertPivotTableWindow : Window {
        private InsertPivotTableViewModel _viewModel;

        public InsertPivotTableWindow()
            : this(null) {
        }

        public InsertPivotTableWindow(InsertPivotTableViewModel viewModel) {
            _viewModel = viewModel;
            this.DataContext = _viewModel;

            InitializeComponent();

            Loaded += Window_Loaded;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // Escape closes the window and skips base handling, while other keys get the default
            // processing.
            if (e.Key == Key.Escape) {
                this.Close();
                return;
            }
            base.OnKeyDown(e);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // ActualHeight is the height after layout, so setting MinHeight and MaxHeight to it
            // leaves only the width free to change.
            double height = ActualHeight;
            MinHeight = height;
            MaxHeight = height;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            this.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            var ok = ExceptionHandler.Handle(() => _viewModel.Apply());
            if (ok) {
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
