using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Timers;
using MisaZa.Views.CocossharpGameTable.POPUPPAGES;
using TouchEffect;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyDealDetailsView : ContentView
    {
        public static readonly BindableProperty TimerCountProperty = BindableProperty.Create("TimerCount", typeof(string), typeof(TourneyDealDetailsView), "0", BindingMode.OneWay);

        public string TimerCount
        {
            get { return (string)GetValue(TimerCountProperty); }
            set { SetValue(TimerCountProperty, value); }
        }

        public static readonly BindableProperty ReadyToDealProperty = BindableProperty.Create("ReadyToDeal", typeof(string), typeof(TourneyDealDetailsView), "0", BindingMode.OneWay);

        public string ReadyToDeal
        {
            get { return (string)GetValue(ReadyToDealProperty); }
            set { SetValue(ReadyToDealProperty, value); }
        }

        public event PopupCommandDelegate PopupCommand;

        ObservableCollection<DealDataClass> TourneyDealPlayerlist = new ObservableCollection<DealDataClass>();

        Timer DealPopupOpenTimer = new Timer();

        public TourneyDealDetailsView()
        {
            // Self-binding lets the XAML read TimerCount and ReadyToDeal directly; it is set
            // before InitializeComponent.
            this.BindingContext = this;
            InitializeComponent();
        }

        TimeSpan remainingTime;

        public void LoadTourneyDealInfo(string DealData, int PopupTime, int ElapsedTime)
        {
            Device.BeginInvokeOnMainThread(() => {
                try
                {
                    TourneyDealPlayerlist.Clear();
                    // An empty string leaves the list cleared and ItemsSource unchanged. A null
                    // DealData passes this check and Split throws, which is logged by the catch.
                    if (DealData != "")
                    {
                        string[] DataList = DealData.Split('|');
                        if (DataList.Length > 0)
                        {
                            for (int i = 0; i < DataList.Length; i++)
                            {
                                // Each entry reads "rank]name-payout": the rank ends at the first
                                // ']' and the payout follows the last '-', so a '-' inside a name
                                // stays in the name. An entry without both throws, which stops the
                                // remaining entries from loading.
                                int Bracket = DataList[i].IndexOf(']'), Dash = DataList[i].LastIndexOf('-');
                                string[] DataSplit = { DataList[i].Substring(0, Bracket), DataList[i].Substring(Bracket + 1, Dash - Bracket - 1), DataList[i].Substring(Dash + 1) };
                                // Highlights the row whose name field equals the signed-in user's
                                // email.
                                var PlayerNameColor = DataSplit[1].Trim() == App.objMainUserViewModel.UserEmail ? "#FFFF00" : "#FFFFFF";
                                TourneyDealPlayerlist.Add(new DealDataClass { PlayerSrNo = DataSplit[0].Trim(), PlayerName = DataSplit[1].Trim(), PlayerPayout = DataSplit[2].Trim(), PlayerColor = PlayerNameColor });

                            }
                        }
                        TourneyDealPlayerList.ItemsSource = TourneyDealPlayerlist;
                    }

                }
                catch (Exception e1)
                {
                    ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 1]" + e1.Message.ToString() + e1.StackTrace);
                }

                try
                {
                    int timercntr = PopupTime - ElapsedTime;
                    // ClosePopup sets the timer to null, so a later load needs a fresh instance.
                    if (DealPopupOpenTimer == null)
                    {
                        DealPopupOpenTimer = new Timer();
                    }
                    // Shows plain seconds at first ("18 sec"); ticks switch to "mm:ss sec" ("00:17
                    // sec").
                    TimerCount = string.Format("{0} sec", timercntr);
                    TimeSpan ts = TimeSpan.FromSeconds(Convert.ToInt32(timercntr));
                    string result = ts.ToString(@"hh\:mm\:ss");
                    // Round-trips through "hh:mm:ss" text, so a negative count (ElapsedTime past
                    // PopupTime) or 24 hours or more makes ParseExact throw; the catch logs it and
                    // the timer never starts. Example: PopupTime 30, ElapsedTime 12 gives remainingTime
                    // 00:00:18.
                    remainingTime = TimeSpan.ParseExact(result, "hh\\:mm\\:ss", System.Globalization.CultureInfo.InvariantCulture);
                    DealPopupOpenTimer.Interval = 1000;//1 sec
                    // A second load on a live timer finds the handler attached already, so it is
                    // detached first and stays attached once.
                    DealPopupOpenTimer.Elapsed -= UpdateTime;
                    DealPopupOpenTimer.Elapsed += UpdateTime;
                    DealPopupOpenTimer.Start();
                }
                catch (Exception e2)
                {
                    ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 2]" + e2.Message.ToString() + e2.StackTrace);
                }
            });
        }

        /// <summary>
        /// Counts a second down on each timer tick. Elapsed fires on a pool thread, so the count and
        /// the bound TimerCount are updated on the main thread.
        /// </summary>
        private void UpdateTime(object sender,EventArgs e)
        {
            if (Device.IsInvokeRequired) { Device.BeginInvokeOnMainThread(() => UpdateTime(sender, e)); return; }
            try
            {
                //assigning decremnted value to remainingTime  
                remainingTime = remainingTime.Subtract(TimeSpan.FromSeconds(1));

                //setting it to label here  
                TimerCount = remainingTime.ToString(@"mm\:ss") + " sec";

                // The whole count is checked, so a countdown of an hour or more runs to its end
                // and one that starts at zero closes on its first tick.
                if (remainingTime <= TimeSpan.Zero)
                {                 
                    ClosePopup();
                }
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo-UpdateTime " + e1.Message.ToString());
            }
        }


        private void OnBtnAccept(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Accept reports "ICMACCEPT" before closing. Reject and the close icon both report
                // "ICMDECLINED"; a timeout closes without sending any command.
                PopupCommand?.Invoke(new string[] { "ICMACCEPT" }); ;
                ClosePopup();
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnAccept " + e1.Message.ToString() + e1.StackTrace);
            }
        }

        /// <summary>
        /// OnBtnReject clickevent declines the deal and closes the popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnBtnReject(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "ICMDECLINED" });
                ClosePopup();
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnReject " + e1.Message.ToString() + e1.StackTrace);
            }
        }


        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "ICMDECLINED" });
                ClosePopup();
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnClosePopup " + e1.Message.ToString() + e1.StackTrace);
            }
        }

        /// <summary>
        /// Hides the view and disposes of the timer on the main thread, because it is called from
        /// timer ticks.
        /// </summary>
        public void ClosePopup()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() => {
                    try
                    {
                        IsVisible = false;
                        if (DealPopupOpenTimer != null)
                        {
                            DealPopupOpenTimer.Stop();
                        }
                        DealPopupOpenTimer = null;
                    }
                    catch (Exception e1)
                    {
                        ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup INNER " + e1.Message.ToString());
                    }
                });
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup " + e1.Message.ToString());
            }
        }
    }
}
