/*
 * Checks the two texts ExceptionHandler builds from an exception. User text holds the message and
 * its inner errors, and log text holds type names, details and the stack trace.
 */
using System;
using Jalrator.Profit.Office;
using Xunit;

public class ExceptionTextTests
{
    [Fact]
    public void UserTextOfExpectedErrorListsPrecedingError()
    {
        // An expected error shows its own message without the unexpected-error prefix, and its one
        // inner error follows under the singular heading.
        var text = ExceptionHandler.GetUserText(new MessageException("Bestand niet gevonden", new Exception("disk gone")));

        Assert.StartsWith("Bestand niet gevonden", text);
        Assert.Contains("Preceding Error:", text);
        Assert.EndsWith("disk gone", text);
    }
    [Fact]
    public void UserTextOfUnexpectedErrorListsPrecedingErrors()
    {
        var text = ExceptionHandler.GetUserText(new InvalidOperationException("kapot", new Exception("eerste", new Exception("tweede"))));

        // An unexpected error gets the prefix and a blank line, then the plural heading for two
        // inner errors, one per line, outermost first.
        Assert.Equal("An unexpected error occurred: kapot" + Environment.NewLine + Environment.NewLine + "Preceding Errors:"
            + Environment.NewLine + "eerste" + Environment.NewLine + "tweede", text);
    }

    [Fact]
    public void LogTextHoldsTypesDetailsAndStackTrace()
    {
        var result = new ProcessResult { ErrorMessage = "Opslaan mislukt", ErrorDetail = "server detail" };
        Exception thrown = null;
        try
        {
            // Thrown and caught so the exception has a stack trace for the log text.
            throw new ProcessResultException(result, new TimeoutException("traag"));
        }
        catch (Exception ex)
        {
            thrown = ex;
        }

        var lines = ExceptionHandler.GetLogText(thrown).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

        // The first line holds the type and error message, the second the ProcessResult's error
        // detail and the third the stack trace naming this test; the inner exception comes last.
        Assert.Equal("Jalrator.Profit.Office.ProcessResultException: Opslaan mislukt", lines[0]);
        Assert.Equal("server detail", lines[1]);
        Assert.Contains("LogTextHoldsTypesDetailsAndStackTrace", lines[2]);
        Assert.Equal("System.TimeoutException: traag", lines[lines.Length - 1]);
    }
}
