/*
 * Builds a fixed, centered, topmost dialog with no control box and no taskbar button, holding a
 * marquee bar and a status label; the user cannot close it, so the code that shows it must.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jalrator.Profit.Office.Addin.Outlook.UI
{
    /// <summary>
    /// The small window shown while a mail is saved in Profit.
    /// </summary>
    public class Progress : Form
    {
        public Progress()
        {
            Text = "Profit";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(300, 80);

            // Marquee shows activity without a percentage. The bar starts at x 12 and is 276 wide,
            // so it ends at 288, leaving a 12-pixel margin in the 300-wide client area; the label
            // above uses the same span.
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Bounds = new Rectangle(12, 44, 276, 20) });
            Controls.Add(new Label { Text = "E-mail wordt opgeslagen in Profit...", Bounds = new Rectangle(12, 14, 276, 20) });
        }
    }
}
