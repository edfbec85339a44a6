/*
 * Builds the tray menu as a ContextMenuStrip. Each new ToolStripMenuItem is paired with a
 * CommandMap of a resource string and a TrayCommands action in a MenuCommandList, and that list's
 * MenuStrip is returned. The entries are added in order: the update entries, then settings, then
 * exit.
 */
using System.Drawing;
using System.Windows.Forms;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.PCC
{
    internal class ContextMenus
    {
        public ContextMenuStrip Create(NotifyBalloon notifyBaloon)
        {
            var menuCommandList = new MenuCommandList();

            // Both update entries are added only when updating is allowed. Exactly one of them is
            // visible, chosen by UpdateAvailable, and both open the same update tab.
            if (SettingsManager.Instance.PccSettings.UpdatingAllowed)
            {
                var updateAvailableItem = new ToolStripMenuItem();
                updateAvailableItem.Font = new Font(updateAvailableItem.Font, updateAvailableItem.Font.Style | FontStyle.Bold);
                updateAvailableItem.Visible = SettingsManager.Instance.PccSettings.UpdateAvailable;
                updateAvailableItem.Name = "updateAvailable";

                menuCommandList.Add(
                    updateAvailableItem,
                    new CommandMap(SR.UpdateAvailableCommand, TrayCommands.OpenUpdateTab));

                var checkForUpdateItem = new ToolStripMenuItem();
                checkForUpdateItem.Visible = !SettingsManager.Instance.PccSettings.UpdateAvailable;
                checkForUpdateItem.Name = "checkForUpdate";

                menuCommandList.Add(
                    checkForUpdateItem,
                    new CommandMap(SR.CheckUpdateCommand, TrayCommands.OpenUpdateTab));
            }

            menuCommandList.Add(
                new ToolStripMenuItem(),
                new CommandMap(SR.SettingsCommand, TrayCommands.OpenSettingsWindow));

            menuCommandList.Add(
                new ToolStripMenuItem(),
                new CommandMap(SR.ExitCommand, TrayCommands.Exit));

            return menuCommandList.MenuStrip;
        }
    }
}
