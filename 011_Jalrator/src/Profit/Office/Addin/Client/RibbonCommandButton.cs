/*
 * A click on the ribbon button runs its command on a thread-pool task. Progress reports from the
 * command set an embedded progress icon on the button, or on the parent menu when the button
 * belongs to a menu. Both constructors attach both handlers immediately.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using Jalrator.Profit.Office.Client;
using Jalrator.Resources;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class RibbonCommandButton : RibbonCommand
    {
        private readonly RibbonButton _ribbonButton;
        /// <summary>
        /// Set only through RibbonCommandMenu.Add; when set, icons go to the menu instead of the
        /// button.
        /// </summary>
        private readonly RibbonCommandMenu _parentMenu = null;


        public RibbonCommandButton(RibbonButton ribbonControl, IAppCommand command) : base(ribbonControl, command)
        {
            _ribbonButton = ribbonControl;

            ConnectEvents(true);
        }

        public RibbonCommandButton(RibbonButton ribbonControl, IAppCommand command, RibbonCommandMenu parentMenu) : base(ribbonControl, command)
        {
            _ribbonButton = ribbonControl;
            _parentMenu = parentMenu;

            ConnectEvents(true);
        }

        /// <summary>
        /// The percentage is bucketed in quarters: 1-24 gives ProfitIcon25, 25-49 gives
        /// ProfitIcon50, 50-74 gives ProfitIcon75 and 75-99 gives ProfitIcon100. Any other value,
        /// including 0, negatives and 100 or more, gives ProfitIcon0, and 60, for example, lands in
        /// the third branch.
        /// </summary>
        private void Command_ProcessChanged(object sender, ProcessChangedEventArgs processChangedEventArgs)
        {
            int percentage = processChangedEventArgs.Percentage;
            
            Image image;

            if(percentage >= 1 && percentage < 25)
            {
                image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalrator.Resources." + PccOffice.ProfitIcon25));
            }
            else if(percentage >= 25 && percentage < 50)
            {
                image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalrator.Resources." + PccOffice.ProfitIcon50));
            }
            else if(percentage >= 50 && percentage < 75)
            {
                image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalrator.Resources." + PccOffice.ProfitIcon75));
            }
            else if(percentage >= 75 && percentage < 100)
            {
                image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalrator.Resources." + PccOffice.ProfitIcon100));
            }
            else
            {
                image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalrator.Resources." + PccOffice.ProfitIcon0));
            }

            if(_parentMenu != null)
            {
                _parentMenu.RibbonMenu.Image = image;
                
                return;
            }

            // Only this path swallows exceptions. An exception while setting the menu image
            // reaches whoever raised ProcessChanged.
            try
            {
                _ribbonButton.Image = image;
            }
            catch(Exception)
            {
                return;
            }
        }

        private void RibbonControl_Click(object sender, RibbonControlEventArgs e)
        {
            // The handler returns at once and the task is not awaited, so an exception from
            // Execute stays on that task.
            Task.Run(() => Command.Execute(sender));
        }

        private void ConnectEvents(bool connect)
        {
            if (connect)
            {
                _ribbonButton.Click += RibbonControl_Click;
                Command.ProcessChanged += Command_ProcessChanged;
            }
            else
            {
                _ribbonButton.Click -= RibbonControl_Click;
                Command.ProcessChanged -= Command_ProcessChanged;
            }
        }
    }
}
