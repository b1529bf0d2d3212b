// Stand-in for Xamarin.Essentials' Clipboard (the served package throws on this platform): the phone's clipboard.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        static string text;

        public static bool HasText => !string.IsNullOrEmpty(text);

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(text);
    }
}
