using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// A category of the workbook: ranges of values of a source column, each with the text a
    /// category column shows for it.
    /// </summary>
    internal class Category : DisposableTracker, IColumnFormulaItem
    {
        private List<CategoryItem> _items = new List<CategoryItem>();

        public Category(CategoryValueType valueType)
        {
            ValueType = valueType;
        }

        public string Description { get; set; }

        /// <summary>
        /// A formula that looks the source value up in the items, ordered by minimum value; the
        /// item without a minimum gives the text for empty cells. Example:
        /// =IF(#="","None",LOOKUP(#,{0,10},{"Low","High"})).
        /// </summary>
        public string Formula
        {
            get
            {
                var emptyItem = _items.FirstOrDefault(i => i.MinValue2 == null || i.MinValue2.Value == null);
                var rangeItems = _items.Where(i => i != emptyItem).OrderBy(i => i.MinValue2.Value, new CatValueComparer()).ToArray();

                var lookup = new StringBuilder("LOOKUP(#,{");
                lookup.Append(string.Join(",", rangeItems.Select(i => i.MinValue2.GetFormulaText())));
                lookup.Append("},{");
                lookup.Append(string.Join(",", rangeItems.Select(i => CatValue.GetFormulaString(i.Description))));
                lookup.Append("})");

                if (emptyItem == null)
                    return "=" + lookup;

                return "=IF(#=\"\"," + CatValue.GetFormulaString(emptyItem.Description) + "," + lookup + ")";
            }
        }

        public List<CategoryItem> Items
        {
            get { return _items; }
        }

        public CategoryValueType ValueType { get; set; }

        public override string ToString()
        {
            return Description;
        }

        private class CatValueComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                if (x is string a)
                    return a.CompareAnyCase((string)y);
                return Comparer<object>.Default.Compare(x, y);
            }
        }
    }
}
