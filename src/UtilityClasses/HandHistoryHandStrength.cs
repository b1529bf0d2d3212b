using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// True when a stage's values are a hand-strength text ("Pair of Aces") and not card codes.
    /// </summary>
    public class HandHistoryHandStrength : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            return !string.IsNullOrEmpty(text) && !IsCardList(text);
        }

        /// <summary>
        /// True for a list of card codes such as "AS,KD,7H".
        /// </summary>
        public static bool IsCardList(string text)
        {
            return text.Split(',').All(c => c.Length == 2 && "23456789TJQKA".IndexOf(c[0]) >= 0 && "SHDC".IndexOf(c[1]) >= 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
