namespace Jalrator.Profit.Office.Analysis
{
    using System;

    /// <summary>
    /// Defines the progress bar that will update the progress control.
    /// </summary>
    class ProgressBar : OptionalProgressItem
    {
        ViewModelProperty<double> _minValue, _maxValue, _value;
        ViewModelProperty<bool> _isUsingValue;

        public ProgressBar(bool isPrimary = false) : base()
        {
            _value = this.CreateProperty(() => this.Value);
            _minValue = this.CreateProperty(() => this.MinValue);
            _maxValue = this.CreateProperty(() => this.MaxValue);
            _maxValue.SetInitialValue(100);
            _isUsingValue = this.CreateProperty(() => this.IsUsingValue);
            _isUsingValue.SetInitialValue(isPrimary);
        }

        public IDisposable CreateContext()
        {
            var snapshot = new ProgressBar(false);
            snapshot.ImportFrom(this);
            // Disposing the context restores every value captured when the context was created.
            return new DisposabeAction(() => ImportFrom(snapshot));
        }

        public void ImportFrom(ProgressBar source)
        {
            this.MinValue = source.MinValue;
            this.MaxValue = source.MaxValue;
            // The mode comes before the value, as switching value mode on resets the value.
            this.IsUsingValue = source.IsUsingValue;
            this.Value = source.Value;
            base.ImportFrom(source);
        }

        /// <summary>
        /// Resets the progress bar value to the minimum value and the maximum value to the specified one.
        /// </summary>
        /// <param name="maxValue">The maximum value to reset the progress control to.</param>
        public void Reset(double maxValue)
        {
            // The minimum is 0.
            Reset(0, maxValue);
        }

        /// <summary>
        /// Resets the progress bar value to the minimum value equal to the specified minimum value and the maximum value to the specified one.
        /// </summary>
        /// <param name="minValue">The value the progress bar should reset to.</param>
        /// <param name="maxValue">The maximum value to reset the progress control to</param>
        public void Reset(double minValue, double maxValue)
		{
            MinValue = minValue;
            // Value is set before MaxValue, so during the reset it never goes below the new
            // minimum.
            Value = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// Indicates whether the value of this complies with the progress bar value itself.
        /// </summary>
        public bool IsUsingValue
        {
            get { return _isUsingValue.Value; }
            set
            {
                // Assigning the value it already has does nothing, so Value is kept.
                if (_isUsingValue.Value != value)
                {
                    _isUsingValue.Value = value;
                    // Switching to value mode restarts the bar at its minimum.
                    if (value)
                    {
                        Value = MinValue;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value the progress bar can hold.
        /// </summary>
        public double MaxValue
        {
            get { return _maxValue.Value; }
            set
            {
                _maxValue.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value the progress bar can hold.
        /// </summary>
        public double MinValue
        {
            get { return _minValue.Value; }
            set
            {
                _minValue.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value that the progress bar holds at present. 
        /// </summary>
        public double Value
        {
            get { return _value.Value; }
            set
            {
                _value.Value = value;
            }
        }
    }
}
