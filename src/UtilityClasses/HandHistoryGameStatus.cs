/*
 * Converts a hand stage number into the name shown in hand history.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Turns a hand stage ("0" pre-flop .. "4" showdown) into its name.
    /// </summary>
    public class HandHistoryGameStatus : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is compared as text, so the integer 2 and the string "2" both give "Turn".
            switch (System.Convert.ToString(value))
            {
                case "0": return "Pre-Flop";
                case "1": return "Flop";
                case "2": return "Turn";
                case "3": return "River";
                case "4": return "Showdown";
                // Unknown stages pass through as text, so "5" stays "5", and null gives an empty
                // string.
                default: return System.Convert.ToString(value);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
