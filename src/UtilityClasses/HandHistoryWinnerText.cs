/*
 * Picks the text colour of a hand history row from the player's action.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Colours a winner's row gold and the others white.
    /// </summary>
    public class HandHistoryWinnerText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The match is exact and case-sensitive, so "win" stays white; only "WIN" turns gold.
            return System.Convert.ToString(value) == "WIN" ? Color.FromHex("#F0F01E") : Color.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
