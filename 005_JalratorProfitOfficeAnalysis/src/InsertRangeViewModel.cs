/*
 * Replaces all items of a category with evenly spaced ranges taken from user-entered minimum,
 * maximum and step values. Each field is checked on its own first, then Validate parses all three
 * as decimals, checks how they relate and stores the parsed values in the validation result. Apply
 * reads those stored values back, rebuilds the item list and writes an "x up to y" description for
 * each item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Linq.Expressions;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>ViewModel for adding ranges to the specified category.</summary>
	[ExcludeFromCodeCoverage]
	internal class InsertRangeViewModel: ViewModelBase
	{
		/// <summary>The maximum number of ranges a category can have when using the 'InsertRange' function.</summary>
		internal const int MaxCategoryItemCount = 100;

		private ViewModelProperty<string> _minValueText;
		private ViewModelProperty<string> _maxValueText;
		private ViewModelProperty<string> _stepValueText;
		private CategoryViewModel _category;

		/// <summary>Initializes a new instance of the InsertRangeViewModel class.</summary>
		public InsertRangeViewModel(CategoryViewModel category)
		{
			_category = category;
			_minValueText = this.CreateProperty<string>(() => this.MinValueText, SR.SmallestValue, ValidateValue);
			_maxValueText = this.CreateProperty<string>(() => this.MaxValueText, SR.LargestValue, ValidateValue);
			_stepValueText = this.CreateProperty<string>(() => this.StepValueText, SR.StepSize, ValidateValue);
		}

		public override void Apply()
		{
			// Validate must succeed here, because the parsed decimals are read back from its
			// result rather than parsed again.
			var validationResult = this.Validate();
			var minValue = validationResult.GetValue<decimal>(_minValueText.PropertyName);
			var maxValue = validationResult.GetValue<decimal>(_maxValueText.PropertyName);
			var stepValue = validationResult.GetValue<decimal>(_stepValueText.PropertyName);

			_category.Items.Clear();

			var valueType = _category.ValueType;

			// The first item always has a null lower bound, so values below the minimum also fall
			// into a range.
			var emptyCategoryItem = new CategoryItem { MinValue2 = new CatValue(valueType, null) };

			_category.Items.Add(new CategoryItemViewModel(_category, emptyCategoryItem));

			// The maximum is included when the steps land on it exactly; for example min 0, max
			// 10, step 5 gives items for null, 0, 5 and 10.
			for (var i = minValue; i <= maxValue; i += stepValue)
			{
				var categoryItem = new CategoryItem { MinValue2 = new CatValue(valueType, i) };
				_category.Items.Add(new CategoryItemViewModel(_category, categoryItem));
			}

			var count = _category.Items.Count;
			var lastIndex = count - 1;

			// Each description runs from an item's lower bound to the next item's bound; the last
			// one is open-ended, shown with the MaxValue text.
			for (var i = 0; i < count; i++)
			{
				StringBuilder sb = new StringBuilder();

				sb.Append(CatValue.GetDisplayText(_category.Items[i].MinValue, valueType));
				sb.Append(' ');
				sb.Append(SR.UpTo);
				sb.Append(' ');

				if (i < lastIndex)
				{
					sb.Append(CatValue.GetDisplayText(_category.Items[i + 1].MinValue, valueType));
				}
				else
				{
					sb.Append(SR.MaxValue);
				}

				_category.Items[i].Description = sb.ToString();
			}
		}

		/// <summary>Gets/Sets the largest value.</summary>
		public string MaxValueText
		{
			get
			{
				return _maxValueText.Value;
			}

			set
			{
				_maxValueText.Value = value;
			}
		}

		/// <summary>Gets/Sets the first value.</summary>
		public string MinValueText
		{
			get
			{
				return _minValueText.Value;
			}

			set
			{
				_minValueText.Value = value;
			}
		}

		/// <summary>Gets/Sets the StepSize.</summary>
		public string StepValueText
		{
			get
			{
				return _stepValueText.Value;
			}

			set
			{
				_stepValueText.Value = value;
			}
		}

		protected override void Validate(ViewModelValidationResult result)
		{
			// Per-field checks run first; the relational checks are skipped unless every field
			// parsed and the step is positive, so the decimal casts below have valid input.
			base.Validate(result);

			if (!result.HasError)
			{
				var minValue = (decimal)CatValue.ParseInput(this.MinValueText, CategoryValueType.Numeric);
				var maxValue = (decimal)CatValue.ParseInput(this.MaxValueText, CategoryValueType.Numeric);
				var stepValue = (decimal)CatValue.ParseInput(this.StepValueText, CategoryValueType.Numeric);

				result.SetValue(_minValueText.PropertyName, minValue);
				result.SetValue(_maxValueText.PropertyName, maxValue);
				result.SetValue(_stepValueText.PropertyName, stepValue);

				var difference = maxValue - minValue;

				// The step must lie between difference/100 and the difference itself; for example
				// with min 0 and max 50 the step must be from 0.5 to 50, which caps the ranges
				// built in Apply.
				if (difference <= 0m)
				{
					result.AddError(SR.LargestValueMustBeGreaterThanSmallestValue);
				}
				else if (stepValue > difference)
				{
					result.AddError(SR.StepSizeCanNotBeLargerThanMinMaxDifference);
				}
				else
				{
					var minStepValue = difference / MaxCategoryItemCount;

					if (stepValue < minStepValue)
					{
						result.AddError(SR.StepSizeExceedsMaxSteps(MaxCategoryItemCount));
					}
				}
			}
		}

		private void ValidateValue(ViewModelProperty<string> property, ViewModelValidationResult result)
		{
			var value = property.Value;

			// Empty fields raise no error here.
			if (string.IsNullOrEmpty(value))
			{
				return;
			}

			object parsedValue;

			if (!CatValue.TryParseInput(value, _category.ValueType, out parsedValue))
			{
				result.AddError(SR.InvalidValue(value));
			}
			else if (property == _stepValueText)
			{
				var stepValue = (decimal)parsedValue;

				// A zero or negative step would keep the loop in Apply from ever passing the
				// maximum.
				if (stepValue <= 0)
				{
					result.AddError(SR.StepSizeMustBeGreaterThanZero);
				}
			}
		}
	}
}
