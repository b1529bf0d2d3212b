/*
 * Shows a popup with a tournament's bounty details. The constructor binds a fresh view model to
 * the given tournament id. Each time the popup appears it fetches the registration status, copies
 * the bounty fields into the view model and shows either the pool labels or the player labels. The
 * close button and the touch handler both dismiss it.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Tournament;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BountyTournamentInfo : PopupPage
    {
        TournamentViewModel tvm;
        TourRegData playerRegStatus = new TourRegData();

        /// <summary>
        /// TempObj must convert with Convert.ToInt32, or the constructor throws. The binding
        /// context is set before InitializeComponent, so the XAML bindings resolve against this
        /// view model.
        /// </summary>
        public BountyTournamentInfo(Object TempObj)
        {
            tvm = new TournamentViewModel(0);
            tvm.TourID = Convert.ToInt32(TempObj);
            BindingContext = tvm;
            
            InitializeComponent();
        }

        public bool IsPageOpen = false;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // The call is not awaited, because the method is async void. This catch only sees
                // errors thrown before its first await, so later errors are logged inside the
                // method.
                GetTourRegStatus(tvm.TourID);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error BountyTournamentInfo-OnAppearing " + ex.Message.ToString());
            }
        }

        public async void GetTourRegStatus(long TourID)
        {
            try
            {
                // The awaited result replaces playerRegStatus, and its five bounty fields are
                // copied into the bound view model.
                playerRegStatus = await tvm.GetTournamentRegStatus(TourID);
                tvm.BountyType = playerRegStatus.BountyType;
                tvm.BountyFees = playerRegStatus.BountyFee;
                tvm.BountyPool = playerRegStatus.BountyPool;
                tvm.BountyDesc = playerRegStatus.BountyDesc;
                tvm.BountyPlayer = playerRegStatus.BountyPlayer;

                // The match is exact and case-sensitive. Any other type, including null, shows the
                // player labels instead of the pool labels.
                if (tvm.BountyType == "KNOCKOUT" || tvm.BountyType == "PROGRESSIVE")
                {
                    LblBountyPool.IsVisible = true;
                    LblBountyPoolTxt.IsVisible = true;
                }
                else
                {
                    LblBountyPlayer.IsVisible = true;
                    LblBountyPlayerTxt.IsVisible = true;
                }                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error BountyTournamentInfo-GetTourRegStatus " + ex.Message.ToString());
            }
        }

        void OnBtnClosePopup(System.Object sender, System.EventArgs args)
        {
            // The count check avoids popping an empty stack. PopAsync removes whichever popup is
            // on top.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language BountyTournamentInfo-Handle_TouchCompleted " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back button to its default handling.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
