/*
 * WPF value converter that picks one of two texts from a semicolon-separated converter parameter
 * according to a bool value; converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace Jalrator.Profit.Office.Update 
{
    public sealed class BooleanToValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // A non-bool value or a non-string parameter yields the bool false, not a string.
            if (value == null || !(value is bool) ||
                !(parameter is string))
            {
                return false;
            }
            var values = (parameter as string).Split(';');
            // Exactly two parts are needed, false text first: with "Off;On", true gives "On",
            // while "A;B;C" or a parameter without ';' returns null.
            if (values.Length != 2)
            {
                return null;
            }
            if (!(bool) value)
            {
                //false
                return values[0];
            }

            //true
            return values[1];
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
