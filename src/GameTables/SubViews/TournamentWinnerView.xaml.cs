/*
 * A popup view that tells the signed-in user how they finished a tournament and hides itself when
 * its close control is touched. AddMessage builds a coloured, multi-part message on the main
 * thread and puts it into the header and body labels. Closing runs a short animation that sets the
 * view invisible. Each method catches its own exceptions and writes them to the trace log instead
 * of throwing them.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MisaZa.UtilityClasses;
using MisaZa.Views.ActionButton;

using TouchEffect;
using static MisaZa.Views.GameTables.SubViews.TourneyRegisterMsg;
using static MisaZa.UtilityClasses.Enums;
namespace MisaZa.Views.GameTables.SubViews
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentWinnerView : ContentView
    {

        public TournamentWinnerView()
        {
            // Creates the named labels used below. It must run before AddMessage touches
            // lblMessageHeader or lblMessage.
            InitializeComponent();

        }

        public void AddMessage(string Tourname,double WinningAmount,string MyRank)
        {
            // Label updates are queued to the UI thread, so callers on background threads are
            // fine. The text appears later, not when this method returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                            // The email is read from the shared app view model when the queued
                            // callback runs, not when AddMessage is called.
                            lblMessageHeader.Text = "Dear " + App.objMainUserViewModel.UserEmail + ",";
                            FormattedString Message = new FormattedString();
                    Message.Spans.Add(new Span { Text = "Thank you for playing the ", TextColor = Color.White, FontSize = 16 });
                    // Values supplied by the caller are given the highlight colour, and the fixed
                    // wording stays white.
                    Message.Spans.Add(new Span { Text = Tourname, TextColor = Color.FromHex("#289FF2"), FontSize =16 });
                    Message.Spans.Add(new Span { Text = " Tournament.\n\nYou placed ", TextColor = Color.White, FontSize = 16 });
                    Message.Spans.Add(new Span { Text = MyRank, TextColor = Color.FromHex("#289FF2"), FontSize = 16 });
                    // A prize is mentioned only for amounts above zero. Zero or negative amounts
                    // take the "better luck" wording.
                    if (WinningAmount>0)
                    {
                        Message.Spans.Add(new Span { Text = " in the tournament and won ", TextColor = Color.White, FontSize =16 });
                        // Formatted with the default ToString, so 1500.5 shows as "1500.5", with
                        // no currency symbol or fixed decimals.
                        Message.Spans.Add(new Span { Text = WinningAmount.ToString(), TextColor = Color.FromHex("#289FF2"), FontSize = 16 });
                        Message.Spans.Add(new Span { Text = " which has been deposited in your account.", TextColor = Color.White, FontSize = 16 });
                    }
                    else
                    {
                        Message.Spans.Add(new Span { Text = " in the tournament.\n\nWe wish you better luck next time.", TextColor = Color.White, FontSize = 16 });
                    }
                            lblMessage.FormattedText = Message;
                }
                catch (Exception ex)
                {
                    String PageName = "TournamentWinnerView";
                    string ExMessage = ex.Message.ToString();
                    String MethodName = "AddMessage";
                    ModCommon.TraceLog("Error " + PageName + "-" + MethodName + " " + ExMessage);
                }
            });
        }
        /// <summary>
        /// Runs when a touch on the close control completes. Any failure is logged and not passed
        /// on.
        /// </summary>
        private void OnBtnClosePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
               
                ClosePopup();
            }
            catch (Exception ex)
            {
                String PageName = "TournamentWinnerView";
                string ExMessage = ex.Message.ToString();
                String MethodName = "OnBtnClosePopup";
                ModCommon.TraceLog("Error " + PageName + "-" + MethodName + " " + ExMessage);
            }
        }
      
        public void ClosePopup()
        {
            try
            {
           
                // A one-millisecond animation whose callback sets IsVisible to false on every
                // tick, whatever the progress value, so the view hides almost at once.
                this.Animate("HIDETOURNEYWINNERVIEW", new Animation(v => { this.IsVisible = false; }, 0, 1), 1, 1, Easing.Linear);
            }
            catch (Exception ex)
            {
                String PageName = "TournamentWinnerView";
                string ExMessage = ex.Message.ToString();
                String MethodName = "ClosePopup";
                ModCommon.TraceLog("Error " + PageName + "-" + MethodName + " " + ExMessage);
            }
        }

    }
}
