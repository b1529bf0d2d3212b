// Stand-in for Plugin.Multilingual: the current culture is the culture of this process.
using System.Globalization;
using System.Threading;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo CurrentCultureInfo { get; set; }
        CultureInfo DeviceCultureInfo { get; }
    }

    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new Multilingual();

        sealed class Multilingual : IMultilingual
        {
            /// <summary>
            /// Gives this machine's installed system culture, where the real plugin on Android
            /// reads the phone's locale.
            /// </summary>
            public CultureInfo DeviceCultureInfo => CultureInfo.InstalledUICulture;

            public CultureInfo CurrentCultureInfo
            {
                get => CultureInfo.CurrentUICulture;
                set
                {
                    CultureInfo.DefaultThreadCurrentCulture = value;
                    CultureInfo.DefaultThreadCurrentUICulture = value;
                    Thread.CurrentThread.CurrentCulture = value;
                    Thread.CurrentThread.CurrentUICulture = value;
                }
            }
        }
    }
}
