/*
 * Closes Office splash windows in the current process by posting a close message to each window
 * whose class name is MsoSplash, compared case-insensitively. Windows are gathered by enumerating
 * every thread of the process and then filtered by class name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace Jalrator.Profit.Office.Client.UI
{
    internal class SplashScreenHelper
    {
        private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

        private const uint WM_CLOSE = 0x0010;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        public static void Close()
        {
            var handles = EnumerateProcessWindowHandles(Process.GetCurrentProcess().Id);
            foreach (var handle in handles)
            {
                if (string.Compare(GetClassName(handle), "MsoSplash", true) == 0)
                {
                    // PostMessage queues WM_CLOSE and returns at once, so the window may still be
                    // open when Close returns.
                    PostMessage(handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }
        }

        private static IEnumerable<IntPtr> EnumerateProcessWindowHandles(int processId)
        {
            var handles = new List<IntPtr>();

            foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
            {
                // The callback collects each window of the thread and returns true to keep the
                // enumeration going.
                EnumThreadWindows(thread.Id,
                    (hWnd, lParam) =>
                    {
                        handles.Add(hWnd);
                        return true;
                    }, IntPtr.Zero);
            }

            return handles;
        }

        private static string GetClassName(IntPtr hWnd)
        {
            // Class names longer than the 255 characters that fit alongside the terminator are cut
            // off.
            var sb = new StringBuilder(256);
            GetClassName(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }
    }
}
