/*
 * Value holder that records whether it was ever set; reading an unset or default instance throws.
 */
using System;

namespace Jalrator.Profit.Office.DocGen
{
	internal struct OptionalValue<T>
	{
		bool _hasValue;
		T _value;

		public bool HasValue => _hasValue;

		public T Value
		{
			get
			{
				if (!_hasValue)
				{
					throw new Exception("Value has not been set.");
				}

				return _value;
			}
			set
			{
				_value    = value;
				_hasValue = true;
			}
		}
	}
}
