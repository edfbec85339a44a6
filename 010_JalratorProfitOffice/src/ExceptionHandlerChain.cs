/*
 * Forwards each exception to a fixed list of handlers in the order they were given. Each call is
 * isolated, so an exception from one handler neither stops the others nor reaches the caller.
 */
using System;
using System.Collections.Generic;

namespace Jalrator.Profit.Office
{
    public class ExceptionHandlerChain : IExceptionHandler
    {
        private List<IExceptionHandler> _handlers = new List<IExceptionHandler>();

        /// <summary>
        /// handler1 and handler2 are required, so a chain always holds at least two entries; the
        /// params array is appended after them.
        /// </summary>
        public ExceptionHandlerChain(IExceptionHandler handler1, IExceptionHandler handler2, params IExceptionHandler[] handlers)
        {
            _handlers.Add(handler1);
            _handlers.Add(handler2);

            if (handlers.Length > 0)
            {
                _handlers.AddRange(handlers);
            }
        }

        public void Handle(Exception ex)
        {
            try
            {
                HandleException(ex);
            }
            catch
            {
            }
        }

        private void HandleException(Exception ex)
        {
            foreach (var handler in _handlers)
            {
                try
                {
                    handler.Handle(ex);
                }
                catch
                {
                }
            }
        }
    }
}
