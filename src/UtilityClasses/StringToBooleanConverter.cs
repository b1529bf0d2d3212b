using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>True when the value reads as the converter parameter (e.g. a GameActionPanel value).</summary>
    public class StringToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Compares the value's text with the parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter != null && value.ToString() == parameter.ToString();
        }

        /// <summary>
        /// Not used: the binding is one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
