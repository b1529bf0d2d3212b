// Stand-in of the Rg.Plugins.Popup package: its type converters for the animation's durations and easings.
using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Converters.TypeConverters
{
    public class UintTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => uint.Parse(value, CultureInfo.InvariantCulture);
    }

    public class EasingTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) =>
            typeof(Easing).GetField(value, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) ?? throw new FormatException(value);
    }
}
