/*
 * Owns the command buttons and menus of a ribbon and disposes them together. Each added button is
 * wrapped in a RibbonCommandButton, which connects its events immediately, while menus are kept as
 * given.
 */
using Microsoft.Office.Tools.Ribbon;
using System.Collections.Generic;
using System.Linq;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class RibbonCommandList : RibbonCommandBase
    {
        private List<RibbonCommand> _ribbonCommands;
        private readonly List<RibbonCommandMenu> _ribbonMenus;

        public RibbonCommandList()
        {
            _ribbonCommands = new List<RibbonCommand>();
            _ribbonMenus = new List<RibbonCommandMenu>();
        }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the children; the finalizer path leaves them
            // alone.
            if (!disposing)
            {
                return;
            }

            if (_ribbonCommands.Any())
            {
                foreach (var ribbonCommand in _ribbonCommands)
                {
                    ribbonCommand.Dispose();
                }
                // After disposal the command list is dropped, but the menu list stays.
                _ribbonCommands = null;
            }

            if (_ribbonMenus.Any())
            {
                foreach (var ribbonMenu in _ribbonMenus)
                {
                    ribbonMenu.Dispose();
                }
            }
        }

        public void Add(RibbonButton button, IAppCommand command)
        {
            _ribbonCommands.Add(new RibbonCommandButton(button, command));
        }

        public void Add(RibbonCommandMenu menu)
        {
            _ribbonMenus.Add(menu);
        }
    }
}
