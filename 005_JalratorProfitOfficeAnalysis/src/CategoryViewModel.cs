/*
 * Edits a category through view model properties: the description, the value type and one item
 * view model per item, all starting from the category's values. The category itself changes only
 * in Apply, which validates first and then replaces the category's description, type and items
 * with new items built from the item view models.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Edits a copy of a category; Apply validates it and writes it back into the category.
    /// </summary>
    internal class CategoryViewModel : ViewModelBase
    {
        private ManagedWorkbook _workbook;
        private Category _category;
        private ViewModelProperty<string> _description;
        private ViewModelProperty<CategoryValueType> _valueType;
        private ObservableCollection<CategoryItemViewModel> _items = new ObservableCollection<CategoryItemViewModel>();

        internal CategoryViewModel(ManagedWorkbook workbook, Category category, bool isNew)
        {
            _workbook = workbook;
            _category = category;

            _description = CreateProperty(() => Description, SR.Description);
            // A new category starts with the default new-category text instead of its own
            // description.
            _description.SetInitialValue(isNew ? SR.NewCategory : category.Description);
            _valueType = CreateProperty(() => ValueType);
            _valueType.SetInitialValue(category.ValueType);

            Import(category);
        }

        public override void Apply()
        {
            Validate();

            _category.Description = Description;
            _category.ValueType = ValueType;
            // The items are replaced, not edited. Each one is a new CategoryItem whose CatValue
            // takes the value type current at Apply, so a changed type applies to every item.
            _category.Items.Clear();
            _category.Items.AddRange(_items.Select(i => i.CreateItem()));
        }

        /// <summary>
        /// Takes over the value type and the items of another category.
        /// </summary>
        public void Import(Category source)
        {
            // Edits already made to the items are discarded, and the source can be a different
            // category from the one being edited.
            ValueType = source.ValueType;
            _items.Clear();
            foreach (var item in source.Items)
                _items.Add(new CategoryItemViewModel(this, item));
        }

        public Category Category
        {
            get { return _category; }
        }

        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        public ObservableCollection<CategoryItemViewModel> Items
        {
            get { return _items; }
        }

        public CategoryValueType ValueType
        {
            get { return _valueType.Value; }
            set { _valueType.Value = value; }
        }

        public ManagedWorkbook Workbook
        {
            get { return _workbook; }
        }

        /// <summary>
        /// The description must be unique among the workbook's categories, there must be at least
        /// two items and no minimum value may occur twice.
        /// </summary>
        protected override void Validate(ViewModelValidationResult result)
        {
            base.Validate(result);

            // Descriptions are compared case-insensitively with the workbook's other categories.
            // The edited category is skipped, so it can keep its own name, and an empty
            // description is not checked here.
            if (!string.IsNullOrEmpty(Description) &&
                _workbook.MetaData.Categories.Any(i => i != _category && Description.EqualsAnyCase(i.Description)))
            {
                result.AddError(SR.DescriptionUsedByOtherCategory);
            }

            if (_items.Count < 2)
            {
                result.AddError(SR.CategoryMustContainAtLeastTwoItems);
            }

            // Minimums are compared by their display text in the current type. Two null minimums
            // collide (both show ""), and decimals 1 and 1.0 collide because G29 shows both as
            // "1". Each duplicated text gives one error.
            foreach (var group in _items.GroupBy(i => CatValue.GetDisplayText(i.MinValue, ValueType)).Where(i => i.Count() > 1))
            {
                result.AddError(SR.ValueIsUsedAlready(group.Key));
            }
        }
    }

    /// <summary>
    /// One item of a category being edited.
    /// </summary>
    internal class CategoryItemViewModel : ViewModelBase
    {
        private CategoryViewModel _category;
        private ViewModelProperty<string> _description;
        private ViewModelProperty<object> _minValue;

        internal CategoryItemViewModel(CategoryViewModel category, CategoryItem item)
        {
            _category = category;
            _description = CreateProperty(() => Description);
            _description.SetInitialValue(item.Description);
            _minValue = CreateProperty(() => MinValue);
            // A missing CatValue and a null value both start as a null minimum, which marks the
            // item for empty cells.
            _minValue.SetInitialValue(item.MinValue2?.Value);
        }

        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        /// <summary>
        /// The minimum value in the category's value type; null for the item of empty cells.
        /// </summary>
        public object MinValue
        {
            get { return _minValue.Value; }
            set { _minValue.Value = value; }
        }

        /// <summary>
        /// Reads the parent's value type at call time. A null MinValue gives a CatValue with a null
        /// value, which Category.Formula uses for its empty-cells branch.
        /// </summary>
        internal CategoryItem CreateItem()
        {
            return new CategoryItem { Description = Description, MinValue2 = new CatValue(_category.ValueType, MinValue) };
        }
    }
}
