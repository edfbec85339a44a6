/*
 * Immutable event data from EnabledBinding<T>.ValidateEnabled that pairs the newly cached enabled
 * state with the argument of the check that changed it. For parameterless checks that argument is
 * default(T).
 */
using System;

namespace Jalrator.Profit.Office.Client
{
    public class EnabledChangedEventArgs<T> : EventArgs
    {
        private bool _isEnabled;
        private T _argument;

        public EnabledChangedEventArgs(bool isEnabled, T argument)
        {
            _isEnabled = isEnabled;
            _argument = argument;
        }

        public T Argument
        {
            get { return _argument; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }
    }
}
