/*
 * Checks how CatValue turns typed text into values of a category's value type, and how Category
 * builds its Excel lookup formula. The constructor sets the thread culture to en-US and Dispose
 * restores it, because the parsed strings use US group separators and month-first dates. xUnit
 * creates a new instance per test, so each test gets the culture set and then reset.
 */
using System;
using System.Globalization;
using System.Threading;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Xunit;

public class CategoryTests : IDisposable
{
    private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

    public CategoryTests()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
    }

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = _culture;
    }

    [Fact]
    public void InputParsesInTheCategoryValueType()
    {
        // In en-US the comma is a group separator, so "1,234.5" parses to 1234.5.
        Assert.Equal(1234.5m, CatValue.ParseInput("1,234.5", CategoryValueType.Numeric));
        Assert.Equal(new DateTime(2021, 3, 4), CatValue.ParseInput("3/4/2021", CategoryValueType.Date));
        Assert.Equal("abc", CatValue.ParseInput("abc", CategoryValueType.Text));
        // Empty text counts as valid input with no value, not as a parse failure.
        Assert.True(CatValue.TryParseInput("", CategoryValueType.Numeric, out object empty));
        Assert.Null(empty);
    }

    [Fact]
    public void InvalidInputIsRejectedWithItsText()
    {
        Assert.False(CatValue.TryParseInput("12a", CategoryValueType.Numeric, out _));
        Assert.Equal("Invalid number, 12a", Assert.Throws<MessageException>(() => CatValue.ParseInput("12a", CategoryValueType.Numeric)).Message);
        // Month 31 is out of range, so the date parse fails and the message carries the original
        // text.
        Assert.Equal("Invalid date, 31/31", Assert.Throws<MessageException>(() => CatValue.ParseInput("31/31", CategoryValueType.Date)).Message);
    }

    [Fact]
    public void FormulaLooksUpTheOrderedMinimumsAndTreatsEmptyCells()
    {
        var category = new Category(CategoryValueType.Numeric);
        category.Items.Add(new CategoryItem { Description = "High", MinValue2 = new CatValue(CategoryValueType.Numeric, 10.5m) });
        category.Items.Add(new CategoryItem { Description = "None", MinValue2 = new CatValue(CategoryValueType.Numeric, null) });
        // The items are added out of order and one has no minimum. This shows the formula sorting
        // minimums ascending (0 before 10.5) and sending empty cells to the null item through the
        // IF. Embedded quotes are doubled, as Excel strings need.
        category.Items.Add(new CategoryItem { Description = "Low \"a\"", MinValue2 = new CatValue(CategoryValueType.Numeric, 0m) });

        Assert.Equal("=IF(#=\"\",\"None\",LOOKUP(#,{0,10.5},{\"Low \"\"a\"\"\",\"High\"}))", category.Formula);
    }
}
