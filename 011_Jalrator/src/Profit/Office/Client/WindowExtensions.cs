/*
 * Shows a window modally and turns its nullable dialog result into a bool, where null counts as
 * false.
 */
using System.Windows;

namespace Jalrator.Profit.Office.Client
{
    public static class WindowExtensions
    {
        public static bool ShowAppDialog(this Window window, nint owner)
            => window.ShowDialog() == true;

        public static bool ShowAppDialog(this Window window, Window owner = null)
        {
            // With no owner given, Owner keeps whatever value it already had.
            if (owner != null)
                window.Owner = owner;

            return window.ShowDialog() == true;
        }
    }
}
