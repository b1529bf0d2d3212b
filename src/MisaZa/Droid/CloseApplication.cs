using Android.App;
using MisaZa.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(MisaZa.CloseApplication))]
namespace MisaZa
{
    /// <summary>
    /// Ends the app on Android: the activity that shows it finishes.
    /// </summary>
    public class CloseApplication : ICloseApplication
    {
        /// <summary>
        /// Finishes the app's activity.
        /// </summary>
        public void closeApplication()
        {
            try
            {
                var activity = Forms.Context as Activity;
                activity?.Finish();
            }
            catch (System.Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error CloseApplication-closeApplication " + ex.Message);
            }
        }
    }
}
