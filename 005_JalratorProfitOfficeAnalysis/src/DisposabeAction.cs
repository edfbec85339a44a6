/*
 * Turns an action into an IDisposable that runs it on the first Dispose only.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Runs an action once, on the first Dispose.
    /// </summary>
    internal class DisposabeAction : IDisposable
    {
        public static readonly IDisposable Empty = new DisposabeAction(null);

        private Action _action;

        public DisposabeAction(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            var action = _action;
            // The field is cleared before invoking, so a repeated or reentrant Dispose finds null
            // and does nothing.
            _action = null;
            action?.Invoke();
        }
    }
}
