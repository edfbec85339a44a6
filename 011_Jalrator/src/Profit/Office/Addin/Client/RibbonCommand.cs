/*
 * Ties a ribbon control to the command it triggers, exposes that command to subclasses and
 * disposes the control.
 */
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class RibbonCommand : RibbonCommandBase
    {
        private RibbonControl _ribbonControl;

        private readonly IAppCommand _command;

        public RibbonCommand(RibbonControl ribbonControl, IAppCommand command)
        {
            _ribbonControl = ribbonControl;
            _command = command;
        }

        protected override void Dispose(bool disposing)
        {
            if (_ribbonControl != null)
            {
                _ribbonControl.Dispose();
                // Clearing the field turns a second Dispose into a no-op.
                _ribbonControl = null;
            }
        }

        protected IAppCommand Command
        {
            get
            {
                return _command;
            }
        }
    }
}
