/*
 * Wraps a NotifyIcon so that a message can be shown as its balloon tip with a 500 ms timeout.
 */
using System.Windows.Forms;

namespace Jalrator.Profit.Office.PCC
{
    internal class NotifyBalloon
    {
        private readonly NotifyIcon _icon;

        public NotifyBalloon(NotifyIcon icon)
        {
            _icon = icon;
        }

        public void Notification(string message)
        {
            _icon.BalloonTipText = message;
            _icon.ShowBalloonTip(500);
        }
    }
}
