/*
 * Tests that a ProgressTask context saves progress state and restores it on dispose, and that
 * ProgressVoidHandler, when no progress window is shown, returns a thrown exception as a failed
 * result.
 */
using Jalrator.Profit.Office.Analysis;
using Xunit;

public class ProgressTaskTests
{
    [Fact]
    public void ContextRestoresTheStateAndChangesAreReported()
    {
        var task = new ProgressTask();
        int changes = 0;
        task.ProgressChanged += (s, e) => changes++;
        task.Info.Text = "Refreshing";

        using (task.CreateContext())
        {
            task.Info.Text = "Sorting";
            // Reset(10) changes MaxValue to 10; leaving the context must bring back the earlier
            // 100 and value 0.
            task.Primary.Bar.Reset(10);
            task.Primary.Bar.Value = 4;
        }

        Assert.Equal("Refreshing", task.Info.Text);
        Assert.Equal(0, task.Primary.Bar.Value);
        Assert.Equal(100, task.Primary.Bar.MaxValue);
        Assert.True(changes > 0);
    }

    [Fact]
    public void ContextKeepsTheValueOfABarInValueMode()
    {
        var bar = new ProgressTask().Primary.Bar;
        // Setting Value puts the bar in value mode, which the context must record and restore.
        bar.Value = 40;

        using (bar.CreateContext())
        {
            bar.IsUsingValue = false;
        }

        Assert.True(bar.IsUsingValue);
        Assert.Equal(40, bar.Value);
    }

    [Fact]
    public void WorkWithoutProgressWindowReturnsItsError()
    {
        // The exception is caught and returned in the result instead of reaching the test.
        var result = new ProgressVoidHandler(new ProgressTask()).Execute(task => throw new System.InvalidOperationException("failed"));

        Assert.False(result.IsSuccess);
        Assert.Equal("failed", result.Error.Message);
    }
}
