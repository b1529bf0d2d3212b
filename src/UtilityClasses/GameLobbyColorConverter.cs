using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A row's ColorCode (hex text) -> its text colour; white when there is none.
    /// </summary>
    public class GameLobbyColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Color.White : Color.FromHex((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
