/*
 * Picks one card image out of a comma-separated list of board cards.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Gives the card image of the n-th (parameter) card of a stage's board cards ("AS,KD,7H").
    /// </summary>
    public class HandHistoryFaceCards : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            // Text that is not a card list, such as "Pair of Aces", gives null, so that slot shows
            // no image.
            if (string.IsNullOrEmpty(text) || !HandHistoryHandStrength.IsCardList(text)) return null;
            string[] cards = text.Split(',');
            // The binding parameter is the zero-based slot: "AS,KD,7H" with parameter "1" picks
            // "KD".
            int index = System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
            // A slot past the last card gives null; CardConverter lowercases the code and adds the
            // deck prefix, for example "facecards1_card_kd".
            return index < cards.Length ? new CardConverter().Convert(cards[index], targetType, null, culture) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
