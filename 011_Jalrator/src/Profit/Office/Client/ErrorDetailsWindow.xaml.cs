/*
 * WPF dialog that shows the full log text of an exception next to the system error icon, binding
 * to its own ErrorText and ErrorImage properties. While not yet sized, it measures its content
 * against 80% of the current screen's working area and positions itself from that area's
 * dimensions. Escape or the close button closes the dialog, and an optional parent window is
 * closed along with it.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Client
{
    internal partial class ErrorDetailsWindow : Window
    {
        string _errorText;
        BitmapSource _errorImage;
        bool _isInitiallySized;

        public ErrorDetailsWindow() : this(null) { }

        public ErrorDetailsWindow(Exception ex, Window parentToCloseWhenLoaded = null, string applicationTitle = null)
        {
            // The log text is computed once, at construction. With the parameterless constructor,
            // ex is null and that null is what GetLogText receives.
            _errorText = ExceptionHandler.GetLogText(ex);
            // Converts the system error icon handle into a WPF BitmapSource so that XAML can bind
            // to it.
            _errorImage = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // When this window closes, the given parent closes too. ErrorWindow passes itself
            // here, so dismissing the details also dismisses the error dialog.
            if (parentToCloseWhenLoaded != null)
                Closed += delegate { parentToCloseWhenLoaded.Close(); };
            // The window is its own binding source, and this is set before InitializeComponent so
            // the XAML bindings resolve against ErrorText and ErrorImage.
            this.DataContext = this;

            if (applicationTitle != null)
                Title = SR.ErrorDetailsDialogTitle + " - " + applicationTitle;
            else
                Title = SR.ErrorDetailsDialogTitle;
            InitializeComponent();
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
                // A measure pass that runs while IsMeasureValid is already true sets the flag.
                // Every later pass then measures with the real available size.
                if (IsMeasureValid)
                {
                    _isInitiallySized = true;
                }
                else
                {
                    // determine available area and department area proportions
                    System.Drawing.Rectangle rect = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)Left, (int)Top)).WorkingArea;
                    // Example: a 1920x1040 working area gives an available size of 1536x832.
                    availableSize = new Size(rect.Width * 0.8, rect.Height * 0.8);

                    Size ret = base.MeasureOverride(availableSize);

                    // resize and center on screen
                    Left = (rect.Width - DesiredSize.Width) / 2;
                    // Centering uses only the working area's width and height. Example: a
                    // 1920x1040 area with a desired size of 1200x700 gives Left 360 and Top 170.
                    Top = (rect.Height - DesiredSize.Height) / 2;
                    return ret;
                }
            }
            return base.MeasureOverride(availableSize);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape closes the dialog and returns without passing the key to the base
                // handler.
                this.Close();
                return;
            }
            base.OnKeyDown(e);
        }

        void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
