/*
 * Owns the RibbonCommandButton wrappers created through Add, one for each ribbon button or split
 * button, and disposes all of them when it is disposed. The list holds strong references, so each
 * wrapper keeps its subscription and click handling until then.
 */
using Microsoft.Office.Tools.Ribbon;
using System.Collections.Generic;

namespace Jalrator.Profit.Office.Client
{
    public class RibbonCommandManager : DisposableTracker
    {
        private List<RibbonCommand> _ribbonCommands = new List<RibbonCommand>();

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && _ribbonCommands.Count > 0)
            {
                foreach (var ribbonCommand in _ribbonCommands)
                {
                    ribbonCommand.Dispose();
                }
                // Clearing the list means a second Dispose finds it empty and does nothing more.
                _ribbonCommands.Clear();
            }
        }

        public void Add(RibbonSplitButton control, AppCommand command)
        {
            _ribbonCommands.Add(new RibbonCommandButton(control, command));
        }

        public void Add(RibbonButton control, AppCommand command)
        {
            _ribbonCommands.Add(new RibbonCommandButton(control, command));
        }
    }
}
