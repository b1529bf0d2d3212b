/*
 * Reformats a hand's start time text for display.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Shows a hand's start time ("yyyy-MM-dd HH:mm:ss") as a date and time.
    /// </summary>
    public class HandHistoryStartDate : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The invariant culture gives English month names and drops the seconds, so
            // "yyyy-MM-dd HH:mm:ss" input shows as "dd MMM yyyy HH:mm".
            if (DateTime.TryParse(System.Convert.ToString(value), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return date.ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture);
            // Text that does not parse is shown exactly as it came.
            return System.Convert.ToString(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
