/*
 * Tells whether a winning-card slot has a card, so an empty slot can hide.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// True when there is an n-th (parameter) winning card.
    /// </summary>
    public class HandVisualizerWinCardsVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This reuses the image lookup, so it is true only for a valid card list whose count
            // reaches past the parameter's slot.
            return new HandHistoryFaceCards().Convert(value, targetType, parameter, culture) != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
