using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Base of the view models: properties are made with CreateProperty, raise PropertyChanged
    /// through this instance and take part in Validate.
    /// </summary>
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {
        private List<IViewModelProperty> _properties = new List<IViewModelProperty>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Executes the view model; the base only validates, which throws when the input is invalid.
        /// </summary>
        public virtual void Apply()
        {
            Validate();
        }

        /// <summary>
        /// Validates all properties and throws a MessageException listing the errors; returns the
        /// values that the validation stored.
        /// </summary>
        public ViewModelValidationResult Validate()
        {
            var result = new ViewModelValidationResult();
            Validate(result);
            if (result.HasError)
            {
                throw new MessageException(string.Join(Environment.NewLine, result.Errors));
            }
            return result;
        }

        /// <summary>
        /// A property with a display name is mandatory unless IsMandatory is cleared.
        /// </summary>
        protected ViewModelProperty<T> CreateProperty<T>(Expression<Func<T>> property, string displayName = null, Action<ViewModelProperty<T>, ViewModelValidationResult> validate = null)
        {
            var member = (MemberExpression)property.Body;
            var result = new ViewModelProperty<T>(this, member.Member.Name, displayName, validate);
            _properties.Add(result);
            return result;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Checks the mandatory properties (SR.MissingMandatoryField) and then runs each property's
        /// own validation on the properties that have a value.
        /// </summary>
        protected virtual void Validate(ViewModelValidationResult result)
        {
            foreach (var property in _properties)
            {
                if (property.IsEmpty)
                {
                    if (property.IsMandatory)
                        result.AddError(SR.MissingMandatoryField(property.DisplayName));
                }
                else
                {
                    property.Validate(result);
                }
            }
        }

        internal void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }

    internal interface IViewModelProperty
    {
        string DisplayName { get; }
        bool IsEmpty { get; }
        bool IsMandatory { get; }
        void Validate(ViewModelValidationResult result);
    }

    /// <summary>
    /// One property of a view model; setting Value raises the owner's PropertyChanged and
    /// OnValueChanged when the value changes.
    /// </summary>
    internal class ViewModelProperty<T> : IViewModelProperty
    {
        private ViewModelBase _owner;
        private T _value;
        private Action<ViewModelProperty<T>, ViewModelValidationResult> _validate;

        public event EventHandler OnValueChanged;

        public ViewModelProperty(ViewModelBase owner, string propertyName, string displayName, Action<ViewModelProperty<T>, ViewModelValidationResult> validate)
        {
            _owner = owner;
            PropertyName = propertyName;
            DisplayName = displayName ?? propertyName;
            IsMandatory = displayName != null;
            _validate = validate;
        }

        public string DisplayName { get; private set; }

        public bool IsEmpty
        {
            get { return _value == null || (_value is string text && text.Length == 0); }
        }

        public bool IsMandatory { get; set; }

        public string PropertyName { get; private set; }

        public T Value
        {
            get { return _value; }
            set
            {
                if (!EqualityComparer<T>.Default.Equals(_value, value))
                {
                    SetInitialValue(value);
                }
            }
        }

        /// <summary>
        /// Sets the value and raises the change notifications, also when the value is the same.
        /// </summary>
        public void SetInitialValue(T value)
        {
            _value = value;
            _owner.NotifyPropertyChanged(PropertyName);
            OnValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Validate(ViewModelValidationResult result)
        {
            _validate?.Invoke(this, result);
        }
    }

    /// <summary>
    /// Errors found by a validation and the values it parsed on the way.
    /// </summary>
    internal class ViewModelValidationResult
    {
        private List<string> _errors = new List<string>();
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public void AddError(string error)
        {
            _errors.Add(error);
        }

        public T GetValue<T>(string name)
        {
            return (T)_values[name];
        }

        public void SetValue(string name, object value)
        {
            _values[name] = value;
        }

        public IEnumerable<string> Errors
        {
            get { return _errors; }
        }

        public bool HasError
        {
            get { return _errors.Count > 0; }
        }
    }
}
