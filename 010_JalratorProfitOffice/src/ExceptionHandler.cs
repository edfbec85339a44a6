/*
 * Offers static wrappers that run a delegate, catch any exception, and then either report it or
 * drop it. The Handle overloads and HandleResult pass a caught exception to Handler, while Try and
 * Ignore only give it back or return a false or default result, with no report. Handler and
 * TextProvider are created on first use if nothing was set, as the event-log handler and the
 * default text provider. HandleException swallows any error the handler throws, so callers see
 * only the bool or the default result.
 */
using System;

namespace Jalrator.Profit.Office
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// Null until first read or set; assigning null makes the next read create a new default.
        /// </summary>
        private static IExceptionHandler _handler;
        private static IExceptionTextProvider _textProvider;

        public static string GetLogText(Exception ex)
        {
            return TextProvider.GetLogText(ex);
        }

        public static string GetUserText(Exception ex)
        {
            return TextProvider.GetUserText(ex);
        }

        public static bool Handle(Action action)
        {
            Exception catchedException;

            return Handle(action, out catchedException);
        }

        /// <summary>
        /// On success returns true with catchedException null; otherwise reports through
        /// HandleException and returns false without rethrowing.
        /// </summary>
        public static bool Handle(Action action, out Exception catchedException)
        {
            try
            {
                action();

                catchedException = null;

                return true;
            }
            catch (Exception ex)
            {
                catchedException = ex;

                HandleException(catchedException);
            }

            return false;
        }

        public static bool Handle<T>(Func<T> action, out T result)
        {
            Exception catchedException;

            return Handle(action, out result, out catchedException);
        }

        /// <summary>
        /// On failure result is default(T), for example 0 for int, and the exception has already
        /// been reported.
        /// </summary>
        public static bool Handle<T>(Func<T> action, out T result, out Exception catchedException)
        {
            try
            {
                result = action();

                catchedException = null;

                return true;
            }
            catch (Exception ex)
            {
                catchedException = ex;

                HandleException(catchedException);
            }

            result = default(T);

            return false;
        }

        /// <summary>
        /// Any exception from the handler is swallowed, so reporting can't throw into the caller's
        /// catch block.
        /// </summary>
        public static void HandleException(Exception ex)
        {
            try
            {
                Handler.Handle(ex);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Example: HandleResult(() =&gt; int.Parse("x"), -1) reports the FormatException and
        /// returns -1.
        /// </summary>
        public static T HandleResult<T>(Func<T> action, T defaultValue = default(T))
        {
            T result;

            return Handle(action, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Runs the action and discards both its outcome and any exception, without reporting.
        /// </summary>
        public static void Ignore(Action action)
        {
            Try(action);
        }

        public static T Ignore<T>(Func<T> func)
        {
            T result;

            Try(func, out result);

            return result;
        }

        /// <summary>
        /// Throwing first gives the exception a stack trace before it is reported; it is then
        /// swallowed, not rethrown.
        /// </summary>
        public static void ThrowAndHandleException(Exception exception)
        {
            try
            {
                throw exception;
            }
            catch (Exception catchedException)
            {
                HandleException(catchedException);
            }
        }

        public static bool Try(Action action)
        {
            Exception catchedException;

            return Try(action, out catchedException);
        }

        public static bool Try<T>(Func<T> func, out T result)
        {
            Exception catchedException;

            return Try(func, out result, out catchedException);
        }

        /// <summary>
        /// Like Handle but with no report; the caught exception reaches the caller only through
        /// catchedException.
        /// </summary>
        public static bool Try<T>(Func<T> func, out T result, out Exception catchedException)
        {
            try
            {
                result = func();

                catchedException = null;

                return true;
            }
            catch (Exception ex)
            {
                catchedException = ex;
            }

            result = default(T);

            return false;
        }

        public static bool Try(Action action, out Exception catchedException)
        {
            try
            {
                action();

                catchedException = null;

                return true;
            }
            catch (Exception ex)
            {
                catchedException = ex;
            }

            return false;
        }

        public static IExceptionHandler Handler
        {
            // Defaults to ExceptionHandlerEventLog on first read.
            get { return _handler ?? (_handler = new ExceptionHandlerEventLog()); }
            set { _handler = value; }
        }

        public static IExceptionTextProvider TextProvider
        {
            get { return _textProvider ?? (_textProvider = new ExceptionTextProvider()); }
            set { _textProvider = value; }
        }
    }
}
