using System;
using System.Collections.ObjectModel;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// The categories of a workbook; raises CountChanged when categories are added or removed and
    /// disposes them with the list.
    /// </summary>
    internal class CategoryList : Collection<Category>, IDisposable
    {
        public event EventHandler CountChanged;

        public void Dispose()
        {
            foreach (var category in this)
                category.Dispose();
            Items.Clear();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnCountChanged();
        }

        protected override void InsertItem(int index, Category item)
        {
            base.InsertItem(index, item);
            OnCountChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnCountChanged();
        }

        private void OnCountChanged()
        {
            CountChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
