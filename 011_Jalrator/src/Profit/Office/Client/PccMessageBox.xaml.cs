/*
 * Code-behind for the message box window used by FriendlyMessageBox. The confirm button closes it.
 * The details button opens ErrorDetails modally, owned by this window and filled with the stored
 * exception's text, and then closes the message box once the details window is dismissed.
 */
using System;
using System.Windows;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Interaction logic for PccMessageBox.xaml
    /// </summary>
    public partial class PccMessageBox : Window
    {
        private readonly Exception _exception;

        public PccMessageBox(Exception exception) : this()
        {
            this._exception = exception;
        }

        public PccMessageBox()
        {
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            InitializeComponent();
        }

        private void BtnConfirm_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnDetails_OnClick(object sender, RoutedEventArgs e)
        {
            var errorDetails = new ErrorDetails
            {
                TbxErrorDetails = { Text = this._exception.ToString() },
                Owner = this
            };

            errorDetails.ShowDialog();
            Close();
        }
    }
}
