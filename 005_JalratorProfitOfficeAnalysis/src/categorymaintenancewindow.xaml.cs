/*
 * Code-behind for a category maintenance window that sends its add, edit and delete buttons to a
 * CategoryMaintenanceViewModel, each call run through ExceptionHandler.Handle. The same view model
 * is also the data context, so the XAML bindings and the button handlers share one instance.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for CategoryMaintenanceWindow.xaml
    /// </summary>
    public partial class CategoryMaintenanceWindow : Window {
        private CategoryMaintenanceViewModel _categoryMaintenance;

        public CategoryMaintenanceWindow() {
            InitializeComponent();
        }

        internal CategoryMaintenanceWindow(CategoryMaintenanceViewModel categoryMaintenance) {
            _categoryMaintenance = categoryMaintenance;

            // Set before InitializeComponent, so bindings created while the XAML loads already see
            // the view model.
            this.DataContext = _categoryMaintenance;

            InitializeComponent();
        }

        private void addButton_Click(object sender, RoutedEventArgs e) {
            ExceptionHandler.Handle(() => _categoryMaintenance.AddCategory(this));
        }

        private void deleteButton_Click(object sender, RoutedEventArgs e) {
            ExceptionHandler.Handle(() => _categoryMaintenance.DeleteCategory());
        }

        private void editButton_Click(object sender, RoutedEventArgs e) {
            ExceptionHandler.Handle(() => _categoryMaintenance.EditCategory(this));
        }

        private void closeButton_Click(object sender, RoutedEventArgs e) {
            // Closes without a DialogResult, because each action already reached the view model
            // when its button was pressed.
            Close();
        }
    }
}
