/*
 * Gives the image for a player's action in hand history.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Turns a player's action ("CALL", "RAISE", "WIN" ...) into its image.
    /// </summary>
    public class HandHistoryPlayerAction : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string action = System.Convert.ToString(value);
            // The action is upper-cased before the prefix is added, so "call" and "CALL" both give
            // "ActionCALL"; an empty action gives no image.
            return string.IsNullOrEmpty(action) ? null : ImageSource.FromFile("Action" + action.ToUpperInvariant());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
