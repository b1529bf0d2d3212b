/*
 * Makes a re-buy or add-on count into a visibility flag for its badge.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A re-buy or add-on count -> whether its badge shows.
    /// </summary>
    public class ConvertTourmentRImage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives false; a double is rounded, so 0.6 counts as 1 and shows; a non-numeric
            // text throws.
            return value != null && System.Convert.ToInt32(value) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
