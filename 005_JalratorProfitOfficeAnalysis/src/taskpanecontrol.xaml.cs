using System.Windows;
using System.Windows.Controls;

namespace Jalrator.Profit.Office.Analysis {
    /// <summary>
    /// Interaction logic for TaskPaneControl.xaml
    /// </summary>
    public partial class TaskPaneControl : UserControl {
        /// <summary>
        /// The layout is an empty Grid, so the panel starts blank.
        /// </summary>
        public TaskPaneControl() {
            InitializeComponent();
        }
    }
}
