/*
 * Picks the game type icon from a table's GameID.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A table's GameID -> its game type icon (1 Hold'em, 2 Omaha).
    /// </summary>
    public class GameIDToGameTypeIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only 2 gives the Omaha icon; any other number gives Hold'em, and so does null,
            // because Convert.ToInt32 turns it into 0. A non-numeric text throws.
            return ImageSource.FromFile(System.Convert.ToInt32(value) == 2 ? "Icon_Omaha" : "Icon_Holdem");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
