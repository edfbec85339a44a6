/*
 * WPF error dialog shown to the user for an exception. Only ApplicationException messages appear
 * as user text; any other exception shows the generic unexpected-error string. Construction also
 * closes the splash screen. Clicking the detail text, or pressing Space or Enter on it, opens
 * ErrorDetailsWindow modally with the same exception and title. Because this window is passed as
 * that dialog's parent, closing the details also closes this dialog. OK sets DialogResult to true,
 * and Escape closes without setting it.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using Jalrator.Profit.Office.Client.UI;

namespace Jalrator.Profit.Office.Client
{
    internal partial class ErrorWindow : Window
    {
        string _errorText;
        BitmapSource _errorImage;
        Exception _exception;
        bool _isInitiallySized;
        string _applicationTitle;

        public ErrorWindow(): this(null, null) { }

        public ErrorWindow(Exception ex, string applicationTitle = null)
        {
            _exception = ex;
            _applicationTitle = applicationTitle;
            // Subclasses of ApplicationException also take this branch. Example: an
            // InvalidOperationException does not, so it shows SR.UnexpectedError.
            if (ex is ApplicationException)
            {
                _errorText = ExceptionHandler.GetUserText(ex);
            }
            else
            {
                _errorText = SR.UnexpectedError;
            }
            _errorImage = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // The window is its own binding source, and this is set before InitializeComponent so
            // the XAML bindings resolve.
            this.DataContext = this;

            if (applicationTitle != null)
                Title = SR.ErrorUserDialogTitle + " - " + applicationTitle;
            else
                Title = SR.ErrorUserDialogTitle;

            InitializeComponent();
            // The splash screen is closed during construction, before the dialog is shown.
            SplashScreenHelper.Close();
        }

        public BitmapSource ErrorImage
        {
            get { return _errorImage; }
        }
        public string ErrorText
        {
            get { return _errorText; }
        }

        // Make sure the window is at least 80% of the screen width and height. Furthermore make
        // sure the window is centered in the middle of the screen.
        protected override Size MeasureOverride(Size availableSize)
        {
            if (!_isInitiallySized)
            {
                if (IsMeasureValid)
                {
                    _isInitiallySized = true;
                }
                else
                {
                    // determine available area and department area proportions
                    System.Drawing.Rectangle rect = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)Left, (int)Top)).WorkingArea;
                    // Same sizing as the details window: the available size is 80% of the working
                    // area of the screen containing the window's top-left point.
                    availableSize = new Size(rect.Width * 0.8, rect.Height * 0.8);

                    Size ret = base.MeasureOverride(availableSize);

                    // resize and center on screen
                    Left = (rect.Width - DesiredSize.Width) / 2;
                    Top = (rect.Height - DesiredSize.Height) / 2;
                    return ret;
                }
            }
            return base.MeasureOverride(availableSize);
        }

        void DetailTextBlock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Return)
            {
                // The key is marked handled so it is not processed further after it opens the
                // details.
                e.Handled = true;
                ShowDetails();
            }
        }

        void DetailTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowDetails();
        }

        void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Only OK sets DialogResult to true. Closing with Escape or the window frame makes
            // ShowDialog return false.
            this.DialogResult = true;
            this.Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
                return;
            }
            base.OnKeyDown(e);
        }

        void ShowDetails()
        {
            try
            {
                // Passing this window as the parent means that closing the details window closes
                // this one as well.
                var detailDialog = new ErrorDetailsWindow(_exception, this, _applicationTitle);
                detailDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures while opening the details go to ExceptionHandler instead of escaping
                // the click or key handler.
                ExceptionHandler.HandleException(ex);
            }
        }
    }
}
