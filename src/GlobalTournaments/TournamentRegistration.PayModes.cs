/*
 * A registration popup for one tournament. It takes the details page's view model, loads the fees
 * and tickets, and enables only the ways of paying that have a positive fee or at least one
 * ticket. Picking a way sets PayMode to CASH, TCHIPS, VIP or TICKET and swaps the radio images. OK
 * sends REGISTERPLAYER with the tour id, the mode and, for a ticket, its name. The popup stays
 * open after OK: a TourneyRegistrationChanged broadcast closes it, and a TourneyRegisterFailed
 * message shows as a toast.
 */
using System;
using System.Globalization;
using System.Linq;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Tournament;
using MisaZa.Views.ActionButton;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace MisaZa.Views.GlobalTournaments
{
    public partial class TournamentRegistration
    {
        private Label TournamentFeesLbl, lblTbuyIn, lblTAvailable, LblPayCash, LblTournyChips, LblVIPPoints, LblUseTickets, LblTicketName, LblAvailableTicket;
        private Image ImgClosePopup, PopupBG, PayCashBtn1, PayCashBtn2, TourneyChipsBtn1, TourneyChipsBtn2, VIPPointsBtn1, VIPPointsBtn2,
            UseTicketsBtn1, UseTicketsBtn2, IconSort;
        private BoxView PicketBtn, Bx_Note;
        private Picker TicketPicker;
        private SubmitImage BtnDeposit, BtnCancel, BtnOk;

        private TournamentViewModel vm;
        /// <summary>
        /// Empty until a way of paying is picked. OnOK refuses to send while it is empty.
        /// </summary>
        private string PayMode = "";

        /// <summary>
        /// The registration of the tournament of the view model given: the player picks how to pay the fee.
        /// </summary>
        public TournamentRegistration(TournamentViewModel tournament)
        {
            vm = tournament;
            // BindingContext is set before InitializeComponent, so the XAML bindings resolve
            // against vm from the start.
            BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                MessagingCenter.Subscribe<App, string>(this, "TourneyRegisterFailed", (sender, message) => CustomToast.ShortMessage(message));
                // A successful registration arrives as this broadcast, which closes the popup. The
                // tour id it carries is not checked.
                MessagingCenter.Subscribe<App, string>(this, "TourneyRegistrationChanged", (sender, tourId) => ClosePopup());
                LoadRegStatus();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration-OnAppearing " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<App, string>(this, "TourneyRegisterFailed");
            MessagingCenter.Unsubscribe<App, string>(this, "TourneyRegistrationChanged");
        }

        /// <summary>
        /// Reads the fees and the player's tickets; the ways of paying that the tournament takes are enabled.
        /// </summary>
        private async void LoadRegStatus()
        {
            try
            {
                // Awaited first, so the fee strings and Tickets are read only after the status has
                // arrived.
                await vm.GetTournamentRegStatus(vm.TourID);
                EnableOption(HasFee(vm.BuyIn), PayCashBtn1, PayCashBtn2, LblPayCash);
                EnableOption(HasFee(vm.TourneyChips), TourneyChipsBtn1, TourneyChipsBtn2, LblTournyChips);
                EnableOption(HasFee(vm.VipPoints), VIPPointsBtn1, VIPPointsBtn2, LblVIPPoints);
                EnableOption(vm.Tickets.Count > 0, UseTicketsBtn1, UseTicketsBtn2, LblUseTickets);
                TicketPicker.ItemsSource = vm.Tickets;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration-LoadRegStatus " + ex.Message);
            }
        }

        /// <summary>
        /// A fee counts only if it parses as an invariant-culture number above zero. For example,
        /// "10" or "2.5" enables the option, while "0", "-1" or "n/a" disables it.
        /// </summary>
        private static bool HasFee(string fee) => double.TryParse(fee, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) && value > 0;

        private static void EnableOption(bool enabled, Image radio1, Image radio2, Label label)
        {
            // Both radio images and the label share one enabled state. The label turns white when
            // the option is enabled and grey when it is not.
            radio1.IsEnabled = radio2.IsEnabled = label.IsEnabled = enabled;
            label.TextColor = enabled ? Color.White : Color.FromHex("#C1BFBF");
        }

        /// <summary>
        /// Marks the chosen way of paying: its second radio image shows, the others' first.
        /// </summary>
        private void SelectPayMode(string mode)
        {
            PayMode = mode;
            // Each second image is fully shown only for its own mode, and each first image gets
            // the opposite opacity, so one pair at most shows as selected. For example, "VIP" sets
            // VIPPointsBtn2 to 1 and VIPPointsBtn1 to 0, and every other pair the other way round.
            PayCashBtn2.Opacity = mode == "CASH" ? 1 : 0;
            TourneyChipsBtn2.Opacity = mode == "TCHIPS" ? 1 : 0;
            VIPPointsBtn2.Opacity = mode == "VIP" ? 1 : 0;
            UseTicketsBtn2.Opacity = mode == "TICKET" ? 1 : 0;
            PayCashBtn1.Opacity = 1 - PayCashBtn2.Opacity;
            TourneyChipsBtn1.Opacity = 1 - TourneyChipsBtn2.Opacity;
            VIPPointsBtn1.Opacity = 1 - VIPPointsBtn2.Opacity;
            UseTicketsBtn1.Opacity = 1 - UseTicketsBtn2.Opacity;
            // The ticket chooser box and its sort icon show only in ticket mode.
            PicketBtn.IsVisible = IconSort.IsVisible = mode == "TICKET";
            // Choosing tickets with no earlier pick makes the first ticket the default, so OK has
            // a name to send. With no tickets, TicketName stays empty.
            if (mode == "TICKET" && vm.TicketName == "" && vm.Tickets.Count > 0)
                vm.TicketName = vm.Tickets[0];
        }

        void OnPayCash(object sender, EventArgs e) => SelectPayMode("CASH");

        void OnPayTourneyChips(object sender, EventArgs e) => SelectPayMode("TCHIPS");

        void OnPayVIPPoints(object sender, EventArgs e) => SelectPayMode("VIP");

        void OnUseTickets(object sender, EventArgs e) => SelectPayMode("TICKET");

        /// <summary>
        /// Opens the ticket chooser.
        /// </summary>
        void OnTapSelectTicket(object sender, EventArgs e)
        {
            try
            {
                TicketPicker.IsVisible = true;
                // The picker is hidden again once a choice is made, in
                // TicketPicker_SelectedIndexChanged.
                TicketPicker.Focus();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration-OnTapSelectTicket " + ex.Message);
            }
        }

        /// <summary>
        /// A ticket chosen: its name shows and it pays.
        /// </summary>
        void TicketPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A cleared selection (index -1) keeps the earlier TicketName but still hides the
                // picker.
                if (TicketPicker.SelectedIndex >= 0)
                    vm.TicketName = (string)TicketPicker.SelectedItem;
                TicketPicker.IsVisible = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration-TicketPicker_SelectedIndexChanged " + ex.Message);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs e) => ClosePopup();

        void OnBtnCancel(VisualElement sender, TouchCompletedEventArgs args) => ClosePopup();

        /// <summary>
        /// Deposit: the popup closes and the cashier opens.
        /// </summary>
        async void OnBtnDepositClick(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // The popup's removal is started but not awaited before the cashier is pushed as a
                // modal NavigationPage.
                ClosePopup();
                await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new MisaZa.Views.Cashier.CashierHomePage()));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration-OnBtnDepositClick " + ex.Message);
            }
        }

        /// <summary>
        /// OK: sends the registration with the chosen way of paying; the server's answer closes the popup or tells why not.
        /// </summary>
        void OnOK(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                if (PayMode == "")
                {
                    CustomToast.ShortMessage("Please choose how to pay.");
                    return;
                }
                // The ticket field stays empty for every mode except TICKET. For example, tour 12
                // paid in cash sends REGISTERPLAYER, 12, CASH and an empty field, separated by
                // tabs and ending in a newline.
                string ticket = PayMode == "TICKET" ? vm.TicketName : "";
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(
                    string.Format("REGISTERPLAYER\t{0}\t{1}\t{2}\n", vm.TourID, PayMode, ticket));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration-OnOK " + ex.Message);
            }
        }

        private void ClosePopup()
        {
            // Checking the stack first means a second close (such as a change broadcast after
            // Cancel) never asks to remove a page that is no longer on the stack.
            if (PopupNavigation.Instance.PopupStack.Contains(this))
                PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
