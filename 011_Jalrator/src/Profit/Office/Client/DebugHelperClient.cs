/*
 * Runs a confirmation loop for breaking into the debugger. While the user answers Yes, it breaks
 * if a debugger is attached, or else shows a warning and asks again. Answering No ends the loop
 * without breaking.
 */
using System.Diagnostics;

namespace Jalrator.Profit.Office.Client
{
    public static class DebugHelperClient
    {
        public static void AskToBreakInDebugger()
        {
            while (MessageBoxHelper.ConfirmYesNo("Do you want to break into the debugger?"))
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                    return;
                }
                MessageBoxHelper.ShowWarning("No debugger is attached. Attach a debugger first and then try again.");
            }
        }
    }
}
