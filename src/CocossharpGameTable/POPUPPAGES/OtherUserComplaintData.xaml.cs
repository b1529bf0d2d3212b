using System;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The report-abuse page for another player at the table.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherUserComplaintData : PopupPage
    {
        public OtherUserComplaintData(string userName, string userId)
        {
            InitializeComponent();
            lblUserName.Text = userName;
            lblUserId.Text = "User ID : " + userId;
        }

        /// <summary>
        /// Closes the page.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OtherUserComplaintData-OnBtnClosePopup " + ex.Message);
            }
        }
    }
}
