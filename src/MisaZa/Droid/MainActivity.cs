/*
 * Android launcher activity, locked to portrait, that starts Xamarin.Forms and loads the shared
 * App when it is created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MisaZa
{
    /// <summary>
    /// Because it lists screen size and orientation changes, the activity handles them itself
    /// instead of being recreated.
    /// </summary>
    [Activity(Label = "MisaZa - THE CLUB",
              Icon = "@drawable/icon",
              Theme = "@style/MainTheme",
              MainLauncher = true,
              ScreenOrientation = ScreenOrientation.Portrait,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Starts Xamarin.Forms and shows the app.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Forms.Init has to run before the App and its pages are built.
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
