using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A date and time shown as its date, e.g. "13 Dec 2026".
    /// </summary>
    public class DateTimeToDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is DateTime d ? d.ToString("dd MMM yyyy", culture) : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
