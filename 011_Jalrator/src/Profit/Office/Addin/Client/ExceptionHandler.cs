/*
 * Runs callbacks under a catch-all. On success a handler returns true with the result. On any
 * exception it logs the exception, shows it through FriendlyMessageBox and returns false with the
 * exception and a default result. The shorter overloads forward to the two full forms, and
 * HandleResult adds a fallback value chosen by the caller.
 */
using System;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Addin.Client
{
    public static class ExceptionHandler
    {
        public static bool Handle(Action action)
        {
            return Handle(action, out Exception catchedException);
        }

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
            return Handle<T>(action, out result, out Exception catchedException);
        }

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

            result = default;
            return false;
        }

        /// <summary>
        /// Reporting must not throw, so failures here are swallowed. If logging throws, no message
        /// is shown.
        /// </summary>
        public static void HandleException(Exception ex)
        {
            try
            {
                WriteLog.WriteErrorLog(ex);
                FriendlyMessageBox.ShowFriendlyMessage(ex.Message, ex);
            }
            catch
            {
                //ignore handleing at this point
            }
        }

        /// <summary>
        /// Example: HandleResult(() =&gt; int.Parse("x"), -1) reports the FormatException and
        /// returns -1.
        /// </summary>
        public static T HandleResult<T>(Func<T> action, T defaultValue = default)
        {
            if (Handle(action, out T result))
            {
                return result;
            }

            return defaultValue;
        }
    }
}
