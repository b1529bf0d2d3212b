/*
 * Picks one of two colours for a report balance, so a loss reads apart from a win or an even
 * result.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Colours a balance: green when won (or even), red when lost.
    /// </summary>
    public class ReportChipsColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double balance = value == null ? 0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return balance < 0 ? Color.FromHex("#F44336") : Color.FromHex("#4CAF50");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
