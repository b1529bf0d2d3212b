/*
 * Shows a contact popup: on construction it fills the version label and writes the screen metrics
 * to the trace log, and its tap handlers open a support mail address or social pages through the
 * device's URI handler. The mail target depends on ModCommon.IsPlayMoneyUser. Each tap handler
 * builds a Uri, turns it back into a string and passes it to openURL, which parses it again. Every
 * handler swallows exceptions, so a bad link or a device with no handler simply does nothing.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.UtilityClasses;
namespace MisaZa.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPopup : PopupPage
    {
        public ContactPopup()
        {
            InitializeComponent();

            lblVersionNumber.Text = "V " + ModCommon.CurrentVersion;
            // Writes the screen height, width, density, scale factors and bar height in one trace
            // line.
            ModCommon.TraceLog("Height= " + App.DisplayScreenHeight.ToString() + " Width= " +
              App.DisplayScreenWidth.ToString() + " Density= " + App.DSF.ToString() +
              " ScaleX= " + App.DisplayScaleX.ToString() + " ScaleY= " +
              App.DisplayScaleY.ToString() + " BarHeight= " + App.BarHeight.ToString());
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when a popup is on the stack, so a close tap with nothing showing
                // makes no PopAsync call.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception) { }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing Content drops the view tree, so showing this same instance again would give
            // an empty page.
            Content = null;
        }

        void onTapMail(object sender, EventArgs args)
        {
            try
            {
                Uri uri;

                // Play-money users get one mail address and every other user gets the other.
                if (ModCommon.IsPlayMoneyUser)
                {
                    uri = new Uri("mailto:info@cardroom.example");
                }
                else
                {
                    uri = new Uri("mailto:care@cardroom.example");
                }
                openURL(uri.ToString());
            }
            catch (Exception) { }
        }
        void onTapFB(object sender, EventArgs args)
        {
            try
            {
                var uri = new Uri("https://www.facebook.com/examplecardroom/");
                openURL(uri.ToString());
            }
            catch (Exception) { }
        }

        void onTapTwitter(object sender, EventArgs args)
        {
            try
            {
                var uri = new Uri("https://twitter.com/examplecardroom");
                openURL(uri.ToString());
            }
            catch (Exception) { }
        }

        void openURL(string url)
        {
            try
            {
                Device.OpenUri(new Uri(url));
            }
            catch (Exception) { }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled by this page instead of consuming
            // it.
            return false;
        }
    }
}
