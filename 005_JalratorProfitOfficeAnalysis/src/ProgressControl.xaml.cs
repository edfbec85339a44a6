/*
 * Code-behind for a WPF progress control that shows a rotating ellipse spinner while no
 * informative text is shown. The spinner state is recomputed at construction and on each change of
 * the info text box. The storyboard is built the first time it is needed and is then only started
 * and stopped.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for ProgressControl.xaml
    /// </summary>
    public partial class ProgressControl : UserControl
    {
        Storyboard _storyBoard;

        public ProgressControl()
        {
            this.InitializeComponent();
            this.ValidateInfoText();
        }

        void infoTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateInfoText();
        }

        void ValidateInfoText()
        {
            var source = infoTextBox.DataContext as ProgressText;
            // The spinner is wanted when no ProgressText is bound, or when the bound one is used
            // but its text is empty.
            var isSpinnerRequested = source == null || (source.IsUsed && string.IsNullOrEmpty(source.Text));
            var isSpinnerShown = _storyBoard != null && ellipse.Visibility == Visibility.Visible;
            // Acts only on a change, so a spinner that is already running is not restarted.
            if (isSpinnerRequested != isSpinnerShown)
            {
                if (isSpinnerRequested)
                {
                    if (_storyBoard == null)
                    {
                        // One turn from 0 to 360 degrees, repeated forever. The property path
                        // resolves only when the ellipse's RenderTransform is a RotateTransform.
                        var animation = new DoubleAnimation { From = 0, To = 360 };
                        Storyboard.SetTarget(animation, ellipse);
                        Storyboard.SetTargetProperty(animation, new PropertyPath("(UIElement.RenderTransform).(RotateTransform.Angle)"));

                        _storyBoard = new Storyboard { RepeatBehavior = RepeatBehavior.Forever };
                        _storyBoard.Children.Add(animation);
                    }
                    _storyBoard.Begin();
                    ellipse.Visibility = Visibility.Visible;
                }
                else
                {
                    // The storyboard exists here, because the spinner counts as shown only when
                    // _storyBoard is not null.
                    _storyBoard.Stop();
                    ellipse.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
