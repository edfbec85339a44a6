/*
 * Checks that InsertRangeViewModel.Apply fills a numeric category with ranges that step from the
 * smallest to the largest value. It also checks that invalid or too fine input throws a
 * MessageException and adds no items. The culture is set to en-US per test and restored in
 * Dispose, since the step text uses a decimal point and the descriptions print the values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Xunit;

public class InsertRangeViewModelTests : IDisposable
{
    private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

    public InsertRangeViewModelTests()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
    }

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = _culture;
    }

    [Fact]
    public void RangesRunFromTheSmallestToTheLargestValueAfterAnItemForEmptyCells()
    {
        var category = new CategoryViewModel(null, new Category(CategoryValueType.Numeric), true);
        // From 0 to 10 in steps of 2.5 gives the minimums 0, 2.5, 5, 7.5 and 10. A first item with
        // no minimum is added for empty cells, which makes six items in all.
        var model = new InsertRangeViewModel(category) { MinValueText = "0", MaxValueText = "10", StepValueText = "2.5" };

        model.Apply();

        Assert.Equal(new object[] { null, 0m, 2.5m, 5m, 7.5m, 10m }, category.Items.Select(i => i.MinValue));
        // The empty item has no lower bound, so its description starts with a space.
        Assert.Equal(" Up to 0", category.Items[0].Description);
        Assert.Equal("7.5 Up to 10", category.Items[4].Description);
        // The last item has no upper value, so its range ends at Max Value.
        Assert.Equal("10 Up to Max Value", category.Items[5].Description);
    }

    [Theory]
    [InlineData("", "10", "1", "Provide a value to 'Smallest value'")]
    [InlineData("0", "x", "1", "Value 'x' in Excel is invalid and should not be used.")]
    [InlineData("0", "10", "-1", "Step size must be greater than zero.")]
    [InlineData("5", "5", "1", "Largest value must be greater than smallest value.")]
    [InlineData("0", "10", "11", "Step size cannot be larger than the difference between min and max values.")]
    public void InvalidInputIsRefusedAndLeavesTheItems(string min, string max, string step, string error)
    {
        var category = new CategoryViewModel(null, new Category(CategoryValueType.Numeric), true);
        var model = new InsertRangeViewModel(category) { MinValueText = min, MaxValueText = max, StepValueText = step };

        Assert.Equal(error, Assert.Throws<MessageException>(() => model.Apply()).Message);
        // Validation runs before any item is added, so the category stays empty.
        Assert.Empty(category.Items);
    }

    [Fact]
    public void MoreThanHundredRangesAreRefused()
    {
        var category = new CategoryViewModel(null, new Category(CategoryValueType.Numeric), true);
        // (50 − 0) / 0.4 gives 125 steps, which is over the limit of 100 named in the message.
        var model = new InsertRangeViewModel(category) { MinValueText = "0", MaxValueText = "50", StepValueText = "0.4" };

        Assert.Equal(SR.StepSizeExceedsMaxSteps(100), Assert.Throws<MessageException>(() => model.Apply()).Message);
    }
}
