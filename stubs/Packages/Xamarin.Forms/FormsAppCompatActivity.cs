// Stand-in for Xamarin.Forms' Android activity: LoadApplication shows app.MainPage; the page on top gets
// Appearing when it comes up and Disappearing when another takes its place, as the phone's renderers send them.
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        /// <summary>The application this activity shows.</summary>
        public static Application CurrentApplication { get; private set; }

        static Page shown;

        /// <summary>The pages a package shows above the app's page (popups), bottom first.</summary>
        public static readonly System.Collections.Generic.List<Page> Overlays = new System.Collections.Generic.List<Page>();

        /// <summary>The phone's screen size in device-independent units.</summary>
        public static readonly Size ScreenSize = new Size(360, 640);

        /// <summary>The activity that shows the app: when it finishes, the app has closed.</summary>
        static FormsAppCompatActivity showing;

        public override void Finish()
        {
            base.Finish();
            if (showing == this) Forms.QuitRequested = true;
        }

        public void LoadApplication(Application application)
        {
            showing = this;
            // The screen of an app shown before goes away: its pages disappear, as the phone's renderers tell them.
            shown?.SendDisappearing();
            foreach (var overlay in Overlays.ToArray()) overlay.SendDisappearing();
            Overlays.Clear();
            CurrentApplication = application;
            shown = null;
            application.SendStart();
            Refresh();
        }

        /// <summary>The page on top of the screen: the last modal page, else the main page, down to a container's current page.</summary>
        public static Page VisiblePage
        {
            get
            {
                var page = CurrentApplication?.MainPage;
                if (page == null) return null;
                var modals = page.Navigation.ModalStack;
                if (modals.Count > 0) page = modals[modals.Count - 1];
                while (true)
                {
                    if (page is NavigationPage nav && nav.CurrentPage != null) page = nav.CurrentPage;
                    else if (page is TabbedPage tabs && tabs.CurrentPage != null) page = tabs.CurrentPage;
                    else if (page is FlyoutPage flyout && flyout.Detail != null) page = flyout.Detail;
                    else return page;
                }
            }
        }

        /// <summary>Sends Appearing / Disappearing when the page on top has changed, and lays the new one out on the screen.</summary>
        public static void Refresh()
        {
            var top = VisiblePage;
            WebViewRenderer.Update(top);
            foreach (var overlay in Overlays.ToArray()) WebViewRenderer.Update(overlay);
            if (top == shown) return;
            var old = shown;
            shown = top;
            old?.SendDisappearing();
            if (top == null) return;
            top.SendAppearing();
            CurrentApplication.MainPage.Layout(new Rectangle(0, 0, ScreenSize.Width, ScreenSize.Height));
            top.Layout(new Rectangle(0, 0, ScreenSize.Width, ScreenSize.Height));
        }
    }
}
