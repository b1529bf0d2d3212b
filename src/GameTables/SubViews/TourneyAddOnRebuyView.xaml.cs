/*
 * Drives a tournament rebuy or add-on popup with a one-second countdown. LoadTourneyAddonRebuyInfo
 * runs on the main thread. It stores the incoming data, picks the rebuy or add-on layout from its
 * HeaderText, fills the labels and starts a timer whose UpdateTime handler counts remainingTime
 * down and closes the popup at zero. Button presses arrive through OnBtnAddOnRebuyClicked, which
 * raises PopupCommand with a one-item command array and, for most buttons, closes the popup.
 * ClosePopup hides the view and stops and discards the timer, so the next load builds a fresh one.
 */
using MisaZa.UtilityClasses;
using MisaZa.Views.CocossharpGameTable;
using MisaZa.Views.CocossharpGameTable.POPUPPAGES;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyAddOnRebuyView : ContentView
    {
        #region Properties
        /// <summary>
        /// Countdown text shown to the user; it starts as "0", is first set to the raw total
        /// seconds by a load and is then rewritten on each tick.
        /// </summary>
        public static readonly BindableProperty TimerCountProperty = BindableProperty.Create("TimerCount", typeof(string), typeof(TourneyAddOnRebuyView), "0", BindingMode.OneWay);
        public string TimerCount
        {
            get { return (string)GetValue(TimerCountProperty); }
            set { SetValue(TimerCountProperty, value); }
        }

        /// <summary>
        /// Shows or hides the rebuy layout; a load resets it and the add-on flag to false before
        /// choosing one, so at most one of them ends up true.
        /// </summary>
        public static readonly BindableProperty IsVisibleRebuyProperty = BindableProperty.Create("IsVisibleRebuy", typeof(bool), typeof(TourneyAddOnRebuyView), false, BindingMode.OneWay);
        public bool IsVisibleRebuy
        {
            get { return (bool)GetValue(IsVisibleRebuyProperty); }
            set { SetValue(IsVisibleRebuyProperty, value); }
        }

        public static readonly BindableProperty IsVisibleAddOnProperty = BindableProperty.Create("IsVisibleAddOn", typeof(bool), typeof(TourneyAddOnRebuyView), false, BindingMode.OneWay);
        public bool IsVisibleAddOn
        {
            get { return (bool)GetValue(IsVisibleAddOnProperty); }
            set { SetValue(IsVisibleAddOnProperty, value); }
        }

        /// <summary>
        /// Data from the most recent load; UpdateTime reads its HeaderText to pick the countdown
        /// format, and the add-on press reads its AddOnAmount.
        /// </summary>
        public Models.TournamentRebuyAddOnData ObjTourneyRebuyData = new Models.TournamentRebuyAddOnData();
        /// <summary>
        /// Re-entry guard for button presses; it is set while a press is handled and cleared at the
        /// end or on an exception.
        /// </summary>
        public bool IsclickAdRbtn = false;
        /// <summary>
        /// Ticks once a second while a popup is open; ClosePopup sets it to null and the next load
        /// creates a new one.
        /// </summary>
        System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// Time left on the countdown, set by a load and reduced by one second per tick; both steps
        /// run on the main thread.
        /// </summary>
        TimeSpan remainingTime;
        #endregion

        // pop up events
        public event PopupCommandDelegate PopupCommand;

        //Constructor

        #region Constructor
        public TourneyAddOnRebuyView()
        {
            try
            {
                // Set before InitializeComponent so bindings in the markup resolve against this
                // view's own bindable properties.
                BindingContext = this;
                InitializeComponent();
                IsVisibleRebuy = false;
                IsVisibleAddOn = false;
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-PAGELOAD " + ex.Message.ToString());
            }
        }
        #endregion



        #region  External Method

        public void LoadTourneyAddonRebuyInfo(Models.TournamentRebuyAddOnData ObjTempDataData)
        {
            try
            {
                // All work is posted to the main thread because it touches controls and bindable
                // properties, so a caller returns before the popup is filled.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        IsVisibleRebuy = false;
                        IsVisibleAddOn = false;
                        ObjTourneyRebuyData = ObjTempDataData;

                        if (_timer == null)
                        {
                            _timer = new System.Timers.Timer();
                        }
                        // Shows the raw total first, so a TotalTime of 90 gives "90 sec" until the
                        // first tick reformats it.
                        TimerCount = ((string.Format("{0} sec", ObjTourneyRebuyData.TotalTime)));
                        TimeSpan ts = new TimeSpan();


                        // The header text selects the mode and must match exactly; any other text
                        // leaves ts at zero, so no layout is shown and the first tick closes the
                        // popup.
                        if (ObjTourneyRebuyData.HeaderText == "Rebuy")
                        {
                            IsVisibleRebuy = true;
                            VisibleRebuyButtons(IsVisibleRebuy, IsVisibleAddOn);

                            this.lblDeactivateRebuyMsg.IsVisible = false;
                            ImgRebuy1.IsEnabled = true;
                            ImgRebuy2.IsEnabled = true;
                            ImgRebuy2.Opacity = 1;
                            // With only a single rebuy allowed, the double rebuy image stays
                            // visible but is disabled and dimmed to half opacity.
                            if(ObjTourneyRebuyData.IsTwiseRebuy == false)
                            {
                                ImgRebuy2.IsEnabled = false;
                                ImgRebuy2.Opacity = 0.5;
                            }
                            
                            this.lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            this.lblEligibleBalanceValue.Text = ObjTourneyRebuyData.EligibleBalance;
                            this.lblRebuyCostValue.Text = ObjTourneyRebuyData.RubuyCost;
                            this.lblChipsToAddValue.Text = ObjTourneyRebuyData.ChipsToAdded;
                            this.lblTotalRebuyValue.Text = ObjTourneyRebuyData.TotalRebuys;

                            // A deactivated rebuy shows the message and disables both rebuy
                            // images, overriding the enabling done above.
                            if (ObjTourneyRebuyData.IsDeactivateRebuy == true)
                            {
                                this.lblDeactivateRebuyMsg.IsVisible = true;
                                ImgRebuy1.IsEnabled = false;
                                ImgRebuy2.IsEnabled = false;
                            }
                            
                            // Convert.ToInt32 throws on non-numeric text; the inner catch logs it,
                            // and the steps after it, including starting the timer, are skipped
                            // for this load.
                            ts = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }
                        else if (ObjTourneyRebuyData.HeaderText == "Add on")
                        {
                            IsVisibleAddOn = true;
                            VisibleRebuyButtons(IsVisibleRebuy, IsVisibleAddOn);
                            this.lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            // The amounts are joined as they arrive, so AddOnChips 5000 and
                            // AddOnAmount 100 give "Do you want to buy add on 5000 chips for
                            // 100?".
                            this.lblMessage.Text = "Do you want to buy add on " + ObjTourneyRebuyData.AddOnChips + " chips for "+ ObjTourneyRebuyData.AddOnAmount + "?";
                            ts = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }

                        // The span is formatted and parsed back so remainingTime holds hours,
                        // minutes and seconds; 90 seconds becomes "00:01:30" and parses back to 90
                        // seconds.
                        string timeText = ts.ToString(@"hh\:mm\:ss");
                        remainingTime = TimeSpan.ParseExact(timeText, @"hh\:mm\:ss", CultureInfo.InvariantCulture);
                        _timer.Interval = 1000;
                        // The timer is only replaced after ClosePopup sets it to null, so a second
                        // load without a close finds UpdateTime attached already; it is detached
                        // first so that it stays attached once.
                        _timer.Elapsed -= UpdateTime;
                        _timer.Elapsed += UpdateTime;
                        _timer.Start();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView-LoadTourneyAddonRebuyInfo " + ex.Message.ToString());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-LoadTourneyAddonRebuyInfo " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The rebuy flag shows both rebuy images, and the add-on flag shows the add-on and deposit
        /// images; any error is ignored.
        /// </summary>
        private void VisibleRebuyButtons(bool isVisibleRebuy, bool IsVisibleAddOn)
        {
            try
            {
                ImgRebuy1.IsVisible = isVisibleRebuy;
                ImgRebuy2.IsVisible = isVisibleRebuy;
                ImgAddOn.IsVisible = IsVisibleAddOn;
                ImgDeposit.IsVisible = IsVisibleAddOn;
              
            }
            catch (Exception )
            {

            }
        }
        #endregion

        //Events
        /// <summary>
        /// Counts a second down on each timer tick. Elapsed fires on a pool thread, so the count and
        /// the bound TimerCount are updated on the main thread.
        /// </summary>
        void UpdateTime(Object sender, EventArgs e)
        {
            if (Device.IsInvokeRequired) { Device.BeginInvokeOnMainThread(() => UpdateTime(sender, e)); return; }
            try
            {
                remainingTime = remainingTime.Subtract(TimeSpan.FromSeconds(1));
                if (ObjTourneyRebuyData.HeaderText == "Rebuy")
                {
                    // A Rebuy shows the whole count in seconds, so 75 seconds shows as "75 sec".
                    TimerCount = remainingTime.TotalSeconds.ToString("00") + " sec";
                }
                else
                {
                    // An add-on shows the minutes and seconds left, so 90 seconds left shows as
                    // "01:30 sec".
                    TimerCount = (remainingTime.ToString("mm\\:ss")) + " sec";
                }
                
                // The whole count is checked, so a countdown of an hour or more runs to its end
                // and one that starts at zero closes on its first tick.
                if (remainingTime <= TimeSpan.Zero)
                {
                    // ClosePopup stops and discards the timer; its work is posted, so it runs
                    // after this tick finishes.
                    ClosePopup();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-UpdateTime " + ex.Message.ToString());
            }
        }

    
        /// <summary>
        /// Handles the button types "1X", "2X", "Add On", "Deposit" and "Cancel"; any other text
        /// does nothing, and ButtonValue is not read.
        /// </summary>
        public void OnBtnAddOnRebuyClicked( string ButtonType, double ButtonValue)
        {
            try
            {
                // A press that arrives while another is being handled is ignored.
                if (IsclickAdRbtn == false)
                {
                    IsclickAdRbtn = true;
                    if (ButtonType == "1X")
                    {
                        // Shrinks the image to 90 percent over 150 ms in 16 ms steps, then resets
                        // it to full size; the command and the close run without waiting for the
                        // animation.
                        new Animation(v => ImgRebuy1.Scale = v, 1, 0.9).Commit(this, "ScaleDown1", 16, 150, Easing.Linear, (v, c) => ImgRebuy1.Scale = 1);
                        // Subscribers receive a one-item array naming the action; with no
                        // subscriber, the popup still closes.
                        PopupCommand?.Invoke(new string[] { "REBUYBREAK1" });
                        ClosePopup();
                    }
                    else if (ButtonType == "2X")
                    {
                        new Animation(v => ImgRebuy2.Scale = v, 1, 0.9).Commit(this, "ScaleDown2", 16, 150, Easing.Linear, (v, c) => ImgRebuy2.Scale = 1);
                        PopupCommand?.Invoke(new string[] { "REBUYBREAK2" });
                        ClosePopup();
                    }
                    else if (ButtonType == "Add On")
                    {
                        new Animation(v => ImgAddOn.Scale = v, 1, 0.9).Commit(this, "ScaleDown3", 16, 150, Easing.Linear, (v, c) => ImgAddOn.Scale = 1);
                        // The add-on goes ahead only if the player's chips cover the cost, for
                        // example 120 chips against an AddOnAmount of 100; otherwise a toast asks
                        // for a deposit and the popup stays open.
                        if (App.objMainUserViewModel.PlayerChip >= Convert.ToDouble(ObjTourneyRebuyData.AddOnAmount))
                        {
                            PopupCommand?.Invoke(new string[] { "ADDON" });
                            ClosePopup();
                        }
                        else
                        {
                            CustomToast.ShortMessage("You do not have enough chips for ADD ON. Please click on Deposit to add funds for ADD ON");
                        }
                    }
                    else if (ButtonType == "Deposit")
                    {
                        try
                        {
                            new Animation(v => ImgDeposit.Scale = v, 1, 0.9).Commit(this, "ScaleDown4", 16, 150, Easing.Linear, (v, c) => ImgDeposit.Scale = 1);
                            // Deposit raises its command but leaves the popup and its countdown
                            // running.
                            PopupCommand?.Invoke(new string[] { "DEPOSIT" });
                        }
                        catch (Exception ex)
                        {
                            ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnDeposit " + ex.Message.ToString());
                        }
                    }
                    else if (ButtonType == "Cancel")
                    {
                        try
                        {
                            // Cancel closes the popup without raising any command.
                            new Animation(v => ImgCancel.Scale = v, 1, 0.9).Commit(this, "ScaleDown5", 16, 150, Easing.Linear, (v, c) => ImgCancel.Scale = 1);
                            ClosePopup();
                        }
                        catch (Exception ex)
                        {
                            ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnClosePopup " + ex.Message.ToString());
                        }
                    }
                   // Cleared once the branch returns, since every step above runs synchronously.
                   IsclickAdRbtn = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy1 " + ex.Message.ToString());
                IsclickAdRbtn = false;
            }
        }

        /// <summary>
        /// Hides the view and stops and discards the timer on the main thread; a later load creates
        /// a new timer.
        /// </summary>
        public void ClosePopup()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        IsVisible = false;
                        if (_timer != null)
                        {
                            _timer.Stop();
                        }
                        // Nulling the timer is what makes the next load create a fresh one instead
                        // of reusing this one.
                        _timer = null;
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup INNER " + ex.Message.ToString());
                    }
                });

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup " + ex.Message.ToString());
            }
        }

    }
}
