using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Turns a card code ("AH", "TD") into its card image of the chosen deck; no code gives no image.
    /// </summary>
    public class CardConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string code = value as string;
            return string.IsNullOrWhiteSpace(code) ? null : ImageSource.FromFile(ModCommon.FaceCardPrefix + code.Trim().ToLowerInvariant());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
