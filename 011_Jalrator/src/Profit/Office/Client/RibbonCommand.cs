/*
 * Connects Office ribbon controls to AppCommand objects. RibbonCommand subscribes to the command's
 * EnabledChanged event and copies each reported state onto the control's Enabled property.
 * RibbonCommandButton also routes the button's Click to Command.Execute, which checks the enabled
 * state before it runs. Dispose unsubscribes from the command and drops the reference.
 */
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.Client
{
    public class RibbonCommand : DisposableTracker
    {
        protected AppCommand Command
        {
            get { return _command; }
        }

        private RibbonControl _control;
        private AppCommand _command;

        public RibbonCommand(RibbonControl control, AppCommand command)
        {
            _control = control;
            _command = command;
            _command.EnabledChanged += Command_EnabledChanged;
        }

        private void Command_EnabledChanged(object sender, EnabledChangedEventArgs<object> e)
        {
            // Skips the assignment when the control already has that state.
            if (_control.Enabled != e.IsEnabled)
            {
                _control.Enabled = e.IsEnabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && _command != null)
            {
                // Removing the handler stops the command from keeping this object reachable and
                // from updating the control after disposal.
                _command.EnabledChanged -= Command_EnabledChanged;
                _command = null;
            }
        }
    }

    public class RibbonCommandButton : RibbonCommand
    {
        public RibbonCommandButton(RibbonSplitButton control, AppCommand command)
            : base(control, command)
        {
            control.Click += Control_Click;
        }

        public RibbonCommandButton(RibbonButton control, AppCommand command)
            : base(control, command)
        {
            control.Click += Control_Click;
        }

        private void Control_Click(object sender, RibbonControlEventArgs e)
        {
            // Passes null as the item. Because Execute revalidates first, a click also updates the
            // control's Enabled state when that state has changed.
            Command.Execute();
        }
    }
}
