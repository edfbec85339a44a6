/*
 * Checks ExceptionHandler's static wrappers against a handler that records each exception and then
 * throws. A failing action gives false or the fallback value, and the handler's own exception does
 * not escape. The static Handler is swapped in and restored in finally, so other tests keep the
 * previous one.
 */
using System;
using System.Collections.Generic;
using Jalrator.Profit.Office;
using Xunit;

public class ExceptionHandlerTests
{
    private class RecordingHandler : IExceptionHandler
    {
        public List<Exception> Handled = new List<Exception>();

        public void Handle(Exception ex)
        {
            Handled.Add(ex);
            // Throws so the test shows the wrappers swallow a failing handler.
            throw new Exception("handler failed");
        }
    }

    [Fact]
    public void HandleReportsFailureAndSwallowsHandlerErrors()
    {
        var previous = ExceptionHandler.Handler;
        var handler = new RecordingHandler();
        ExceptionHandler.Handler = handler;

        try
        {
            var failure = new InvalidOperationException("kapot");

            Assert.False(ExceptionHandler.Handle(() => throw failure, out var caught));
            // HandleResult returns the given fallback 7 when the function throws.
            Assert.Equal(7, ExceptionHandler.HandleResult<int>(() => throw failure, 7));
            Assert.False(ExceptionHandler.Try(() => throw failure));
            Assert.True(ExceptionHandler.Handle(() => { }));

            Assert.Same(failure, caught);
            // Three calls failed but the handler saw the failure twice, so one of the three
            // wrappers does not report to it.
            Assert.Equal(new Exception[] { failure, failure }, handler.Handled);
        }
        finally
        {
            ExceptionHandler.Handler = previous;
        }
    }
}
