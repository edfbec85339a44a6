/*
 * Reports exceptions by writing the log text from ExceptionHandler to the event log as Error
 * entries, swallowing any failure.
 */
using System;
using System.Diagnostics;

namespace Jalrator.Profit.Office
{
    public class ExceptionHandlerEventLog : IExceptionHandler
    {
        private static IExceptionHandler _instance;

        /// <summary>
        /// Static shortcut that creates one shared instance on first use and calls it through the
        /// explicit interface method.
        /// </summary>
        public static void Handle(Exception ex)
        {
            try
            {
                if (_instance == null)
                {
                    _instance = new ExceptionHandlerEventLog();
                }

                _instance.Handle(ex);
            }
            catch
            {
            }
        }

        private void HandleException(Exception ex)
        {
            EventLogHelper.WriteEntry(ExceptionHandler.GetLogText(ex), EventLogEntryType.Error);
        }

        void IExceptionHandler.Handle(Exception ex)
        {
            try
            {
                HandleException(ex);
            }
            catch
            {
            }
        }
    }
}
