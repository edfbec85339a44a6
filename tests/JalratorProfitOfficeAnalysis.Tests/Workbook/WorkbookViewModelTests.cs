/*
 * Checks, on the workbook built by AnalysisWorkbook, two things. First, the field and column lists
 * built for its data sheet. Second, the rules CategoryViewModel.Apply enforces before it copies
 * its edits into the category.
 */
using System.Linq;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Jalrator.Profit.Office.Client;
using Xunit;

public class WorkbookViewModelTests
{
    [Fact]
    public void FieldListShowsTheFieldsWithTheirViewDescriptionWhereTheHeaderDiffers()
    {
        using (var analysis = new AnalysisWorkbook())
        using (var fields = UIFieldListBuilder.CreateFieldList(analysis.DataSheet))
        using (var columns = UIFieldListBuilder.CreateColumnList(analysis.DataSheet))
        {
            // Only Code differs from its view description, Article code, so only it gets that
            // description in brackets. Name and Amount show their header alone.
            Assert.Equal(new[] { "Code (Article code)", "Name", "Amount" }, fields.Select(i => i.Description));
            Assert.Equal("$C$2", fields[1].FieldRange.Com.get_Address());
            // The column list also includes Calc from E2, which has no field and therefore a null
            // FieldId.
            Assert.Equal(new[] { "Code (Article code)", "Name", "Amount", "Calc" }, columns.Select(i => i.Description));
            Assert.Equal(new[] { "CODE", "NAME", "AMOUNT", null }, columns.Select(i => i.FieldId));
        }
    }

    [Fact]
    public void CategoryNeedsAUniqueDescriptionTwoItemsAndDistinctValues()
    {
        using (var analysis = new AnalysisWorkbook())
        {
            var existing = new Category(CategoryValueType.Numeric) { Description = "Size" };
            analysis.Workbook.MetaData.Categories.Add(existing);
            var category = new Category(CategoryValueType.Numeric);
            category.Items.Add(new CategoryItem { Description = "Small", MinValue2 = new CatValue(CategoryValueType.Numeric, 1m) });
            category.Items.Add(new CategoryItem { Description = "Also small", MinValue2 = new CatValue(CategoryValueType.Numeric, 1m) });
            // SIZE matches the existing Size apart from case, and both items share the minimum 1.
            // Apply therefore fails with both errors in one message.
            var model = new CategoryViewModel(analysis.Workbook, category, true) { Description = "SIZE" };

            var error = Assert.Throws<MessageException>(() => model.Apply()).Message;

            Assert.Contains(SR.DescriptionUsedByOtherCategory, error);
            Assert.Contains(SR.ValueIsUsedAlready("1"), error);
            // A failed Apply leaves the category's description unset.
            Assert.Null(category.Description);

            model.Description = "Length";
            model.Items.RemoveAt(1);
            // With one item left, the item count rule fails even though the description and the
            // values are now valid.
            Assert.Equal(SR.CategoryMustContainAtLeastTwoItems, Assert.Throws<MessageException>(() => model.Apply()).Message);

            model.Items.Add(new CategoryItemViewModel(model, new CategoryItem { Description = "Big", MinValue2 = new CatValue(CategoryValueType.Numeric, 10m) }));
            // Once every rule holds, Apply writes the description and the items through to the
            // category.
            model.Apply();
            Assert.Equal("Length", category.Description);
            Assert.Equal(new object[] { 1m, 10m }, category.Items.Select(i => i.MinValue2.Value));
        }
    }
}
