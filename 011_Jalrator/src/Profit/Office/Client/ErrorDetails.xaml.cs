/*
 * Code-behind for a window that shows error details. PccMessageBox fills its TbxErrorDetails text
 * and opens it modally, and the close button closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Interaction logic for ErrorDetails.xaml
    /// </summary>
    public partial class ErrorDetails : Window
    {
        public ErrorDetails()
        {
            // Set before InitializeComponent, so a value given in the XAML would take precedence.
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            InitializeComponent();
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
