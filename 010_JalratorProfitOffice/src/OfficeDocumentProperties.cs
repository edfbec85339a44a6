/*
 * Stores string values of any length by spreading them over 255-character slices, and a subclass
 * stores each single slice. A value named X occupies X, X_1, X_2 and so on up to X_999. Reading
 * concatenates slices until the first missing one, so slices must stay contiguous; writing and
 * removing keep them so by deleting the leftovers.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Packaging;

namespace Jalrator.Profit.Office
{
    public abstract class OfficeDocumentProperties
    {
        private const int _maxValueIndex = 999;

        public bool RemoveProperty(string name)
        {
            bool done = false;

            // Stops at the first absent slice and returns true only if at least one slice was
            // removed.
            for (int valueIndex = 0; valueIndex <= _maxValueIndex; ++valueIndex)
            {
                if (RemoveInternalProperty(GetInternalPropertyName(name, valueIndex)) == false)
                {
                    break;
                }

                done = true;
            }

            return done;
        }

        public string this[string name]
        {
            get
            {
                return GetPropertyValueOrNull(name);
            }
            set
            {
                if (value == null)
                {
                    throw new Exception("Value (null) is not a valid property value.");
                }

                SetPropertyValue(name, value);
            }
        }

        protected abstract string GetInternalPropertyValueOrNull(string name);

        private string GetInternalPropertyName(string name, int index)
        {
            if (index > 0)
            {
                if (index > _maxValueIndex)
                {
                    throw new Exception("Unexpected index: " + index);
                }

                return name + "_" + index;
            }

            return name;
        }

        private string GetPropertyValueOrNull(string name)
        {
            StringBuilder valueBuilder = new StringBuilder();

            for (int valueIndex = 0; valueIndex <= _maxValueIndex; ++valueIndex)
            {
                string internalName = GetInternalPropertyName(name, valueIndex);
                string internalValue = GetInternalPropertyValueOrNull(internalName);

                if (internalValue == null)
                {
                    break;
                }

                valueBuilder.Append(internalValue);
            }

            // When no slice exists, nothing is appended and the result is an empty string.
            return valueBuilder.ToString();
        }

        protected abstract bool RemoveInternalProperty(string name);

        private void SetPropertyValue(string name, string value)
        {
            int valueLength = value.Length;
            int valueOffset = 0;
            int valueIndex = 0;

            // Example: a 600-character value is written as X (0–254), X_1 (255–509) and X_2
            // (510–599). An empty value writes no slice, and a value over 255,000 characters
            // reaches index 1000 and throws.
            while (valueOffset < valueLength)
            {
                int remainingLength = valueLength - valueOffset;
                int sliceLength = Math.Min(255, remainingLength);

                SetInternalPropertyValue(
                    GetInternalPropertyName(name, valueIndex),
                    value.Substring(valueOffset, sliceLength));

                ++valueIndex;
                valueOffset += sliceLength;
            }

            // Removes the slices left over from a longer earlier value, for example X_3 onward
            // after shrinking to three slices, and stops at the first one that does not exist.
            for (int i = valueIndex; i <= _maxValueIndex; ++i)
            {
                string unusedName = GetInternalPropertyName(name, i);

                if (RemoveInternalProperty(unusedName) == false)
                {
                    break;
                }
            }
        }

        protected abstract void SetInternalPropertyValue(string name, string value);
    }
}
