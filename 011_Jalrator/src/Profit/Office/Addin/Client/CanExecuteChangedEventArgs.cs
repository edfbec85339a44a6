/*
 * Immutable event payloads that are set once in the constructor: one carries whether a command can
 * execute, and the other carries a progress percentage, which RibbonCommandButton maps to one of
 * five ribbon icons.
 */
using System;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class CanExecuteChangedEventArgs : EventArgs
    {
        private readonly bool _canExecute;

        public CanExecuteChangedEventArgs(bool canExecute)
        {
            _canExecute = canExecute;
        }

        public bool CanExecute
        {
            get { return _canExecute; }
        }
    }

    public class ProcessChangedEventArgs : EventArgs
    {
        private readonly int _percentage;

        public ProcessChangedEventArgs(int percentage)
        {
            _percentage = percentage;
        }

        public int Percentage
        {
            get { return _percentage; }
        }
    }
}
