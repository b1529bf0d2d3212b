/*
 * Turns a start time from the server into the device's local time as short text for display.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// A UTC start time (ISO text) -> the device's local time, "dd MMM HH:mm".
    /// </summary>
    public class UTCDateTimeToDeviceDateTimeConverterClubMTT : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text with no zone is taken as UTC, and text with an offset is shifted to UTC. Null
            // or text that does not parse goes back unchanged.
            if (value == null || !DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime utc))
                return value;
            // ToLocalTime uses the device's zone, so 18:30 UTC on a UTC+5:30 device shows 00:00 of
            // the next day. Invariant culture gives English month abbreviations.
            return utc.ToLocalTime().ToString("dd MMM HH:mm", CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
