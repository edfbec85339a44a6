/*
 * Immutable event data carrying one can-execute flag, fixed at construction and exposed read-only.
 */
using System;

namespace Jalrator.Profit.Office.Client
{
    public class CanExecuteChangedEventArgs : EventArgs
    {
        private bool _canExecute;

        public CanExecuteChangedEventArgs(bool canExecute)
        {
            _canExecute = canExecute;
        }

        public bool CanExecute
        {
            get { return _canExecute; }
        }
    }
}
