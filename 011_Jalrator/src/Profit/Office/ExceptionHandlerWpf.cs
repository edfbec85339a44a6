/*
 * Implements IExceptionHandler by showing an ErrorWindow modally with the exception and a title.
 * The parameterless constructor takes the title from ProcessHelper.GetProcessTitle. Any exception
 * raised while creating or showing the window is swallowed, so Handle does not throw to its
 * caller.
 */
using Jalrator.Profit.Office.Client;
using System;

namespace Jalrator.Profit.Office
{
    public class ExceptionHandlerWpf : IExceptionHandler
    {
        private string _title;

        public ExceptionHandlerWpf()
            : this(ProcessHelper.GetProcessTitle()) { }

        public ExceptionHandlerWpf(string title)
        {
            _title = title;
        }

        public void Handle(Exception ex)
        {
            try
            {
                var errorWindow = new ErrorWindow(ex, _title);
                // Blocks the calling thread until the error window closes.
                errorWindow.ShowDialog();
            }
            catch
            {
                // safeguard
            }
        }
    }
}
