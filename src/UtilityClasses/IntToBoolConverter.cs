/*
 * Turns any numeric value into a flag that is true unless it is zero.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// True for a number other than zero.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is compared as a double, so 0.5 is true; null is false; a non-numeric text
            // throws.
            return value != null && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
