using MisaZa.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(MisaZa.CloseApplication))]
namespace MisaZa
{
    /// <summary>
    /// Ends the app on the phone.
    /// </summary>
    public class CloseApplication : ICloseApplication
    {
        /// <summary>
        /// Closes the app.
        /// </summary>
        public void closeApplication()
        {
            Application.Current.Quit();
        }
    }
}
