using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Turns a player's position ("D", "SB", "BB", seat) into its badge image.
    /// </summary>
    public class HandHistoryPlayerPosition : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string position = System.Convert.ToString(value);
            return string.IsNullOrEmpty(position) ? null : ImageSource.FromFile("Position" + position);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
