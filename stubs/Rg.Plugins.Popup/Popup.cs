// Stand-in of the Rg.Plugins.Popup package: popup pages shown above the app's page, one stack of them.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupAnimation { }

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));
        public static readonly BindableProperty HasKeyboardOffsetProperty = BindableProperty.Create(nameof(HasKeyboardOffset), typeof(bool), typeof(PopupPage), true);

        public IPopupAnimation Animation { get => (IPopupAnimation)GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }
        /// <summary>
        /// Plain properties here, whereas Rg.Plugins.Popup makes CloseWhenBackgroundIsClicked and
        /// HasSystemPadding bindable.
        /// </summary>
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
        public bool HasKeyboardOffset { get => (bool)GetValue(HasKeyboardOffsetProperty); set => SetValue(HasKeyboardOffsetProperty, value); }
        public bool HasSystemPadding { get; set; } = true;

        /// <summary>A tap beside the popup's content: it closes when OnBackgroundClicked says so.</summary>
        public void SendBackgroundClick()
        {
            if (OnBackgroundClicked())
                PopupNavigation.Instance.RemovePageAsync(this);
        }

        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

        /// <summary>The back key closes the popup unless a page overrides this to keep itself open.</summary>
        protected override bool OnBackButtonPressed() => false;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new Navigation();

        sealed class Navigation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            /// <summary>The popups of the app on the screen; those of an app that has been replaced are gone with it.</summary>
            public IReadOnlyList<PopupPage> PopupStack
            {
                get
                {
                    // Each read drops pages whose Parent is no longer the current Application, so
                    // popups of a replaced app vanish; Rg.Plugins.Popup keeps its stack as pushed.
                    stack.RemoveAll(p => p.Parent != Application.Current);
                    return stack.AsReadOnly();
                }
            }

            /// <summary>
            /// The animate argument is ignored and no animation runs, unlike Rg.Plugins.Popup,
            /// which plays the page's Animation when animate is true.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                stack.Add(page);
                Xamarin.Forms.Platform.Android.FormsAppCompatActivity.Overlays.Add(page);
                page.Parent = Application.Current;
                page.Layout(new Rectangle(Point.Zero, Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ScreenSize));
                page.SendAppearing();
            });

            public Task PopAsync(bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                if (PopupStack.Count > 0) Remove(stack[stack.Count - 1]);
            });

            public Task PopAllAsync(bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                while (PopupStack.Count > 0) Remove(stack[stack.Count - 1]);
            });

            public Task RemovePageAsync(PopupPage page, bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                if (stack.Contains(page)) Remove(page);
            });

            void Remove(PopupPage page)
            {
                stack.Remove(page);
                Xamarin.Forms.Platform.Android.FormsAppCompatActivity.Overlays.Remove(page);
                page.SendDisappearing();
                page.Parent = null;
            }
        }
    }
}

namespace Rg.Plugins.Popup.Converters.TypeConverters
{
    /// <summary>Reads a duration in milliseconds.</summary>
    public class UintTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => uint.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Reads an easing by its name (Linear, SinIn, CubicOut, ...).</summary>
    public class EasingTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => new Xamarin.Forms.EasingTypeConverter().ConvertFromInvariantString(value);
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);
        public static Task PopPopupAsync(this INavigation navigation, bool animate = true) => PopupNavigation.Instance.PopAsync(animate);
        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true) => PopupNavigation.Instance.PopAllAsync(animate);
        public static Task RemovePopupPageAsync(this INavigation navigation, PopupPage page, bool animate = true) => PopupNavigation.Instance.RemovePageAsync(page, animate);
    }
}
