/*
 * A WPF user control with one property of its own, Text, held in the dependency property system so
 * XAML can bind or style it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis.UI
{
    /// <summary>
    /// Interactie-logica voor InfoControl.xaml
    /// </summary>
    public partial class InfoControl : UserControl
    {
        public InfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The generic helper registers this key from the Text accessor lambda; the property
        /// wrapper below only gets and sets values through this key.
        /// </summary>
        public static DependencyProperty TextProperty = DependencyPropertyHelper<InfoControl>.CreateProperty(i => i.Text);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }


    }
}
