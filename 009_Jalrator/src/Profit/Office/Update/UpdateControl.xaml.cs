/*
 * Code-behind for the update view that, once the control is loaded, disposes its UpdateViewModel
 * when the hosting window starts closing.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Jalrator.Profit.Office.Update
{
    /// <summary>
    /// Interaction logic for UpdateControl.xaml
    /// </summary>
    public partial class UpdateControl : UserControl
    {
        public UpdateControl()
        {
            InitializeComponent();
            Loaded += (s, e) =>
            {
                // DataContext must be an UpdateViewModel at this point, or the cast throws.
                System.Windows.Window.GetWindow(this).Closing += new CancelEventHandler((s1, e1) =>
                {
                    ((UpdateViewModel)DataContext).Dispose();
                });
            
            };
        }
    }
}
