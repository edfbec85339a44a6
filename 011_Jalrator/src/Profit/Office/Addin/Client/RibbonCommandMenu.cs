/*
 * Groups the buttons of one ribbon menu. Each button is created with this menu as its parent so
 * that its progress icon shows on the menu, and the buttons are disposed with the menu.
 */
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;
using System.Linq;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class RibbonCommandMenu : RibbonCommandBase
    {
        private readonly List<RibbonCommandButton> _ribbonCommandButtons;
        private readonly RibbonMenu _ribbonMenu;

        public RibbonCommandMenu(RibbonMenu ribbonMenu)
        {
            _ribbonCommandButtons = new List<RibbonCommandButton>();
            _ribbonMenu = ribbonMenu;
        }

        /// <summary>
        /// Because the disposing flag is not read, the children are disposed on both the explicit
        /// path and the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_ribbonCommandButtons.Any())
            {
                return;
            }

            foreach (RibbonCommandButton ribbonCommandButton in _ribbonCommandButtons)
            {
                ribbonCommandButton.Dispose();
            }
        }

        public void Add(RibbonButton item, IAppCommand command)
        {
            _ribbonCommandButtons.Add(new RibbonCommandButton(item, command, this));
        }

        public RibbonMenu RibbonMenu
        {
            get { return _ribbonMenu; }
        }
    }
}
