using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CommanPages
{
    /// <summary>
    /// A popup with a title, a few lines of text and a close button; the pages that show nothing more derive from it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitledPopup : PopupPage
    {
        /// <summary>Set by the opener; reset when the popup closes.</summary>
        public bool IsPageOpen;

        public TitledPopup(string title, params string[] lines)
        {
            InitializeComponent();
            lblHeader.Text = title;
            stkLines.IsVisible = lines.Length > 0;
            foreach (string line in lines)
                stkLines.Children.Add(new Label { Text = line, TextColor = Color.White, FontSize = 16, HorizontalOptions = LayoutOptions.Center });
        }

        /// <summary>
        /// Closes the popup, or the page when it was opened as a page.
        /// </summary>
        async void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    await PopupNavigation.Instance.RemovePageAsync(this);
                else
                    await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TitledPopup-OnBtnClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
