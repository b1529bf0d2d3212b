/*
 * Shows no layout of its own: creating this activity only starts MainActivity, so opening it sends
 * the user on to the main screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;


namespace MisaZa.Views.CashGames
{
    /// <summary>
    /// Locked to portrait, and because ScreenSize and Orientation are handled by the activity
    /// itself, those changes do not recreate it and start MainActivity again.
    /// </summary>
    [Activity(Label = "MisaZa - THE CLUB", 
              Icon = "@drawable/icon",
              Theme = "@style/MainTheme",  
              MainLauncher = false, 
              WindowSoftInputMode=Android.Views.SoftInput.AdjustPan | Android.Views.SoftInput.StateHidden,
              ScreenOrientation = ScreenOrientation.Portrait,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class CashGameClosed : Activity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);

        }

    }
}
