/*
 * P/Invoke declarations for user32 window functions, plus helpers built on them. BringToFront
 * finds a top-level window by its title and activates it. SetForeground makes up to five attempts
 * to activate and focus a process's main window, looking the process up again by title after an
 * exception. ReloadWindow activates another titled process and then the current process's window.
 * IsShiftKeyDown reads the state of the Shift key.
 */
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office.Client
{

    public static class WinApi
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern System.IntPtr SetFocus(System.IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern System.IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(System.IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern short GetKeyState(int nVirtKey);
        const int KEY_PRESSED = 0x8000;
        const int VK_SHIFT = 0x10;


        public static void BringToFront(string title)
        {
            var handle = FindWindow(null, title);
            // A zero handle means no window has that title, and nothing else happens.
            if (handle == System.IntPtr.Zero) { return; }

            SetForegroundWindow(handle);
        }

        public static void SetForeground(Process process)
        {
            var currentProcess = process;
            // There are up to five attempts. Each one waits at most 1000 ms for the process to
            // become idle for input, so the waiting alone can total about five seconds.
            for (var i = 0; i < 5; i++)
            {
                try
                {
                    currentProcess.WaitForInputIdle(1000);
                    if (SetForegroundWindow(currentProcess.MainWindowHandle))
                    {
                        SetFocus(currentProcess.MainWindowHandle);
                        // The loop stops after the first successful activation. The result of
                        // SetFocus is not checked.
                        break;
                    }
                }
                catch (System.Exception)
                {
                    WriteLog.WriteLogMessage($"Set process failed {currentProcess?.MainWindowTitle}");
                    // The exact, case-sensitive title comparison picks the first running process
                    // whose main window title equals the one just logged.
                    currentProcess = Process.GetProcesses()
                        .FirstOrDefault(P => string.Equals(P.MainWindowTitle, currentProcess?.MainWindowTitle));
                }
            }
        }

        public static void ReloadWindow()
        {
            var processes = Process.GetProcesses();
            var currentProcess = Process.GetCurrentProcess();
            // This picks the first other process with a non-empty main window title, in the order
            // that Process.GetProcesses returns them.
            var otherProcess = processes.FirstOrDefault(T => T.Id != currentProcess.Id && !string.IsNullOrEmpty(T.MainWindowTitle));
            if (otherProcess == null) { return; }

            // The activations run in sequence: the other window first, then the current process's
            // window, which ends up in front.
            BringToFront(otherProcess.MainWindowTitle);
            BringToFront(currentProcess.MainWindowTitle);
        }

        /// <summary> Determines whether the 'shift' key is currently pressed or not.</summary>
        /// <returns>whether 'shift' is non-toggled</returns>
        public static bool IsShiftKeyDown
        {
            // GetKeyState sets the high bit of its short result while the key is down, and masking
            // with KEY_PRESSED tests that bit alone. The toggle state in the low bit is ignored.
            get { return (GetKeyState(VK_SHIFT) & KEY_PRESSED) == KEY_PRESSED; }
        }
    }
}
