/*
 * Decides whether something is enabled, through a delegate or an override of IsEnabled, and caches
 * the last result so EnabledChanged fires only on a transition. ValidateEnabled recomputes through
 * IsEnabled, stores the value and raises the event. Calling IsEnabled alone recomputes without
 * touching the cache or the event. The static Create overloads wrap either a parameterless
 * function or a function taking T.
 */
using System;

namespace Jalrator.Profit.Office.Client
{
    public abstract class EnabledBinding : EnabledBinding<object>
    {
        protected class EnabledBindingImp : EnabledBinding
        {
            private Func<Boolean> _isEnabledFunction;

            public EnabledBindingImp(Func<Boolean> isEnabledFunction)
                : base()
            {
                _isEnabledFunction = isEnabledFunction;
            }

            /// <summary>
            /// The item is ignored, and the parameterless function alone decides.
            /// </summary>
            public override bool IsEnabled(object item)
            {
                return _isEnabledFunction();
            }
        }

        public static EnabledBinding Create(Func<Boolean> isEnabledFunction)
        {
            return new EnabledBindingImp(isEnabledFunction);
        }

        public static EnabledBinding<T> Create<T>(Func<T, Boolean> isEnabledFunction)
        {
            return new EnabledBinding<T>.EnabledBindingGenericImp(isEnabledFunction);
        }
    }

    public abstract class EnabledBinding<T>
    {
        protected class EnabledBindingGenericImp : EnabledBinding<T>
        {
            private Func<T, Boolean> _isEnabledFunction;

            public EnabledBindingGenericImp(Func<T, Boolean> isEnabledFunction)
                : base()
            {
                _isEnabledFunction = isEnabledFunction;
            }

            public override bool IsEnabled(T item)
            {
                return _isEnabledFunction(item);
            }
        }

        public abstract Boolean IsEnabled(T item);

        public Boolean IsEnabled()
        {
            return IsEnabled(default(T));
        }

        /// <summary>
        /// Starts as false, so the first ValidateEnabled that computes true raises EnabledChanged,
        /// while a first result of false raises nothing.
        /// </summary>
        private Boolean _isEnabled;

        public Boolean ValidateEnabled()
        {
            return ValidateEnabled(default(T));
        }

        /// <summary>
        /// Guards against reentry on this instance: if IsEnabled or an EnabledChanged handler calls
        /// ValidateEnabled again, the nested call returns the cached value instead of recursing.
        /// </summary>
        private bool _isValidatingEnabled;

        public Boolean ValidateEnabled(T argument)
        {
            if (_isValidatingEnabled)
            {
                return _isEnabled;
            }

            _isValidatingEnabled = true;

            try
            {
                bool newValue = IsEnabled(argument);
                // The event is raised only on a change: results of false, true, true raise one
                // event.
                if (_isEnabled != newValue)
                {
                    _isEnabled = newValue;
                    if (EnabledChanged != null)
                    {
                        // The cache is already updated here, so a handler that calls
                        // ValidateEnabled gets the new value back through the guard.
                        EnabledChanged(this, new EnabledChangedEventArgs<T>(_isEnabled, argument));
                    }
                }
            }
            finally
            {
                // Runs even if IsEnabled or a handler throws, so later calls recompute. The
                // exception still propagates to the caller.
                _isValidatingEnabled = false;
            }

            return _isEnabled;

        }

        public event EventHandler<EnabledChangedEventArgs<T>> EnabledChanged;
    }
}
