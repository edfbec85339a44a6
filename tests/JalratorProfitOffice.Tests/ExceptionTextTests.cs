using System;
using Jalrator.Profit.Office;
using Xunit;

public class ExceptionTextTests
{
    [Fact]
    public void UserTextOfExpectedErrorListsPrecedingError()
    {
        var text = ExceptionHandler.GetUserText(new MessageException("Bestand niet gevonden", new Exception("disk gone")));

        Assert.StartsWith("Bestand niet gevonden", text);
        Assert.Contains("Preceding Error:", text);
        Assert.EndsWith("disk gone", text);
    }
}
