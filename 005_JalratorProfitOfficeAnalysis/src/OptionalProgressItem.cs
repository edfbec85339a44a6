/*
 * Base view model for progress parts that can be switched on or off. It keeps the IsUsed flag,
 * which defaults to true.
 */
namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Abstract item that as the option to be used (or not).
    /// </summary>
    abstract class OptionalProgressItem : ViewModelBase
    {
        ViewModelProperty<bool> _isUsed;

        protected OptionalProgressItem() : this(true) { }

        protected OptionalProgressItem(bool isUsed)
        {
            _isUsed = CreateProperty(() => this.IsUsed);
            _isUsed.SetInitialValue(isUsed);
        }

        public bool IsUsed
        {
            get { return _isUsed.Value; }
            set { _isUsed.Value = value; }
        }

        /// <summary>
        /// The derived ImportFrom overloads call this last, after copying their own state.
        /// </summary>
        protected void ImportFrom(OptionalProgressItem source)
        {
            this.IsUsed = source.IsUsed;
        }
    }
}
