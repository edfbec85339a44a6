/*
 * Wraps pairs of delegates as commands: Create builds a private implementation whose IsEnabled and
 * OnExecute call the supplied functions. Execute first calls ValidateEnabled from the
 * EnabledBinding base, which refreshes the cached enabled state and may raise EnabledChanged. Only
 * then does it run OnExecute. An exception from either step goes to
 * ExceptionHandler.HandleException, and if that call returns, Execute yields false.
 */
using System;

namespace Jalrator.Profit.Office.Client
{
    public abstract class AppCommand : AppCommand<object>
    {
        public static AppCommand<T> Create<T>(Func<T, bool> isEnabledFunction, Func<T, bool> commandFunction)
        {
            return new AppCommand<T>.AppCommandImp(isEnabledFunction, commandFunction);
        }
    }

    public abstract class AppCommand<T> : EnabledBinding<T>
    {
        protected class AppCommandImp : AppCommand<T>
        {
            private Func<T, Boolean> _isEnabledFunction;
            private Func<T, bool> _commandFunction;

            public AppCommandImp(Func<T, Boolean> isEnabledFunction, Func<T, bool> commandFunction)
                : base()
            {
                _isEnabledFunction = isEnabledFunction;
                _commandFunction = commandFunction;
            }

            public override bool IsEnabled(T item)
            {
                return _isEnabledFunction(item);
            }

            protected override bool OnExecute(T item)
            {
                return _commandFunction(item);
            }
        }

        /// <summary>
        /// Execute command
        /// </summary>
        public bool Execute()
        {
            // The parameterless form passes default(T), which is null for reference types, to both
            // the enabled check and the command function.
            return Execute(default(T));
        }

        /// <summary>
        /// Execute command
        /// </summary>
        public bool Execute(T item)
        {
            try
            {
                // The && short-circuits, so OnExecute runs only when ValidateEnabled reports true.
                // A disabled command returns false without running.
                return ValidateEnabled(item) && OnExecute(item);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }

            return false;
        }

        protected abstract bool OnExecute(T item);
    }
}
