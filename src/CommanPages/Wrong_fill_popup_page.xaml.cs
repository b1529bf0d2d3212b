/*
 * A popup with a title and a message, whose close handler removes it from the popup stack and logs
 * any failure.
 */
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Wrong_fill_popup_page : PopupPage
    {
        /// <summary>
        /// An alert with a title and a message.
        /// </summary>
        public Wrong_fill_popup_page(string title, string message)
        {
            InitializeComponent();
            Title = title;
            // Binding to itself lets the page's bindings read Title and its other properties.
            BindingContext = this;
            lblMessage.Text = message;
        }

        /// <summary>
        /// Closes the alert.
        /// </summary>
        async void OnBtnClosePopup(object sender, EventArgs e)
        {
            try
            {
                // Errors while removing are only logged, not passed to the caller.
                await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Wrong_fill_popup_page-OnBtnClosePopup " + ex.Message);
            }
        }
    }
}
