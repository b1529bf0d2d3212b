using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A player's chips -> the name's colour: gold while the player has chips, grey when out.
    /// </summary>
    public class WinnerTextColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return double.TryParse((value ?? "").ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double chips) && chips > 0 ? Color.FromHex("#FFCE00") : Color.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
