/*
 * Entry with six bindable boolean flags, all false by default, for the platform to read. Its one
 * behaviour of its own applies when IsOnlyNumbers is set: any text change that brings in anything
 * other than digits and a single decimal point is undone at once.
 */
using System.Linq;
using Xamarin.Forms;

namespace MisaZa.NativeControls
{
    /// <summary>
    /// An entry whose look the platform sets from its flags; with IsOnlyNumbers it keeps digits and one decimal point only.
    /// </summary>
    public class NativeEntry : Entry
    {
        public static readonly BindableProperty IsShowBGCProperty = BindableProperty.Create(nameof(IsShowBGC), typeof(bool), typeof(NativeEntry), false);
        public static readonly BindableProperty IsOnlyNumbersProperty = BindableProperty.Create(nameof(IsOnlyNumbers), typeof(bool), typeof(NativeEntry), false);
        public static readonly BindableProperty IsBorderlessProperty = BindableProperty.Create(nameof(IsBorderless), typeof(bool), typeof(NativeEntry), false);
        public static readonly BindableProperty IsCustomtPasswordProperty = BindableProperty.Create(nameof(IsCustomtPassword), typeof(bool), typeof(NativeEntry), false);
        public static readonly BindableProperty IsLoginPassBGProperty = BindableProperty.Create(nameof(IsLoginPassBG), typeof(bool), typeof(NativeEntry), false);
        public static readonly BindableProperty IsPlayerEntryProperty = BindableProperty.Create(nameof(IsPlayerEntry), typeof(bool), typeof(NativeEntry), false);

        public bool IsShowBGC { get => (bool)GetValue(IsShowBGCProperty); set => SetValue(IsShowBGCProperty, value); }
        public bool IsOnlyNumbers { get => (bool)GetValue(IsOnlyNumbersProperty); set => SetValue(IsOnlyNumbersProperty, value); }
        public bool IsBorderless { get => (bool)GetValue(IsBorderlessProperty); set => SetValue(IsBorderlessProperty, value); }
        public bool IsCustomtPassword { get => (bool)GetValue(IsCustomtPasswordProperty); set => SetValue(IsCustomtPasswordProperty, value); }
        public bool IsLoginPassBG { get => (bool)GetValue(IsLoginPassBGProperty); set => SetValue(IsLoginPassBGProperty, value); }
        public bool IsPlayerEntry { get => (bool)GetValue(IsPlayerEntryProperty); set => SetValue(IsPlayerEntryProperty, value); }

        public NativeEntry()
        {
            // The check runs on every text change, typed or set in code, and it reads the flag at
            // that moment.
            TextChanged += (sender, e) =>
            {
                // With the flag off nothing is checked. Empty or null text is always let through,
                // so the field can still be cleared.
                if (!IsOnlyNumbers || string.IsNullOrEmpty(e.NewTextValue))
                    return;
                // For example, "12.5" passes, "1.2.3" fails on its second point and "12a" fails on
                // the letter. char.IsDigit accepts any Unicode decimal digit, not just 0 to 9.
                bool valid = e.NewTextValue.All(c => char.IsDigit(c) || c == '.') && e.NewTextValue.Count(c => c == '.') <= 1;
                // Putting the old text back raises TextChanged again, this time with the old text
                // as the new value.
                if (!valid)
                    Text = e.OldTextValue;
            };
        }
    }
}
