using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Custom_Alert_Recipt : PopupPage
    {
        /// <summary>The object the opener handed over with the alert.</summary>
        public object AlertData;

        /// <summary>
        /// An alert with a title and a message; buttonText replaces the OK label when given, colour "white" shows
        /// the message in white.
        /// </summary>
        public Custom_Alert_Recipt(string title, string message, string buttonText, object alertData, string colour)
        {
            InitializeComponent();
            Title = title;
            BindingContext = this;
            AlertData = alertData;
            lblMessage.Text = message;
            lblMessage.TextColor = colour == "white" ? Color.White : Color.Black;
            if (!string.IsNullOrEmpty(buttonText))
                BtnOk.LabelText = buttonText;
        }

        /// <summary>
        /// Closes the alert.
        /// </summary>
        async void OnBtnClosePopup(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Custom_Alert_Recipt-OnBtnClosePopup " + ex.Message);
            }
        }

        void OnBtnOk(VisualElement sender, TouchCompletedEventArgs args)
        {
            OnBtnClosePopup(sender, args);
        }
    }
}
