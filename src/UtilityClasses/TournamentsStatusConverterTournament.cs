/*
 * Maps a tournament status to its status icon file.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A tournament's status -> its status icon.
    /// </summary>
    public class TournamentsStatusConverterTournament : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes empty text and spaces are removed, so "Late Registration" loads
            // "Status_LateRegistration" and null loads "Status_".
            return ImageSource.FromFile("Status_" + (value ?? "").ToString().Replace(" ", ""));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
