using System.Windows.Forms;

namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// Builds the tray menu: each item runs its command when clicked and is enabled while the
    /// command can execute. The items are kept as given, so they can be found by Name.
    /// </summary>
    internal class MenuCommandList
    {
        public MenuCommandList()
        {
            MenuStrip = new ContextMenuStrip();
        }

        public ContextMenuStrip MenuStrip { get; }

        public void Add(ToolStripMenuItem menuItem, CommandMap commandMap)
        {
            menuItem.Text = commandMap.Text;
            menuItem.Click += (sender, e) => commandMap.Command.Execute(sender);
            commandMap.Command.CanExecuteChanged += (sender, e) => menuItem.Enabled = e.CanExecute;
            MenuStrip.Items.Add(menuItem);
        }
    }

    /// <summary>
    /// The text of a menu item and the command it runs.
    /// </summary>
    internal class CommandMap
    {
        public CommandMap(string text, ITrayCommand command)
        {
            Text = text;
            Command = command;
        }

        public string Text { get; }

        public ITrayCommand Command { get; }
    }
}
