/*
 * Maps a bound value to a visibility flag; converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Whether late registration is open -> whether its badge shows.
    /// </summary>
    public class ConvertTourmentLateImage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true gives true: null, the text "true" or any non-bool value gives
            // false, so the badge stays hidden.
            return value is bool b && b;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
