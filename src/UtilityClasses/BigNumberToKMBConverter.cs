/*
 * Shortens numbers for one-way display bindings, handling each slash-separated part of a text on
 * its own.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Shortens a number to K, M or B (1500 -> 1.5K); a text such as "10/20" has each of its numbers shortened.
    /// </summary>
    public class BigNumberToKMBConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";
            // Invariant culture keeps the decimal point, so 1500.5 becomes "1500.5" and splits
            // correctly; "10000/20000" ends up as "10K/20K".
            string text = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            return string.Join("/", text.Split('/').Select(Shorten));
        }

        private static string Shorten(string part)
        {
            // A part that is not a number, such as "abc", comes back unchanged.
            if (!double.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return part;
            // The threshold tests use the absolute value, so -2500 gives "-2.5K".
            double size = Math.Abs(number);
            // "0.##" keeps up to two decimals and rounds, so 1234567 gives "1.23M", while 999999
            // becomes 999.999 thousands and shows "1000K".
            if (size >= 1000000000) return (number / 1000000000).ToString("0.##", CultureInfo.InvariantCulture) + "B";
            if (size >= 1000000) return (number / 1000000).ToString("0.##", CultureInfo.InvariantCulture) + "M";
            if (size >= 1000) return (number / 1000).ToString("0.##", CultureInfo.InvariantCulture) + "K";
            return number.ToString("0.##", CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
