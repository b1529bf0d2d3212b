/*
 * Shows the tournaments held in the shared ModCommon.RunningTourneyList as a popup the user can
 * tick items in, then joins the ticked ones. Tapping a row flips its tick flag and image on the
 * list item itself, so the join handler can read the choice back from the same shared list.
 * Joining counts how many ticked tournaments still need a table and checks that against
 * ModCommon.MaxTableOpenCount. If the limit allows, it closes the popup, sends
 * "AddGameLoadingPage" and asks the view model for each tournament's data. Leaving the page clears
 * the shared list, so it must be filled again before the popup is shown next.
 */
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.CommanPages;
using MisaZa.ViewModels.Lobby;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoPopupTournament : PopupPage
    {
        public bool IsPageOpen;        
        /// <summary>
        /// Used only by the join handler, which asks it for each ticked tournament's data.
        /// </summary>
        CommonPagesViewModel vm = new CommonPagesViewModel();

        public AutoPopupTournament()
        {
            InitializeComponent();

        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                BindRunningTourneyList();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-OnAppearing " + e.Message);
            }


        }

        public void BindRunningTourneyList()
        {
            try
            {
                // Binds the shared list itself, not a copy, so ticks made on its items are visible
                // to OnBtnJoinClick.
                ActiveTourneyList.ItemsSource = ModCommon.RunningTourneyList;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-BindRunningTourneyList " + e.Message);
            }
        }

        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item != null)
                {
                    // Resolved at run time, so any item type must expose IsTourneyChecked and
                    // TournamentCheckBoxImage. If it does not, the binder exception is caught and
                    // logged below.
                    if ((e.Item as dynamic).IsTourneyChecked)
                    {
                        (e.Item as dynamic).IsTourneyChecked = false;
                        (e.Item as dynamic).TournamentCheckBoxImage = "Tourney_TickOff";
                    }
                    else
                    {
                        (e.Item as dynamic).IsTourneyChecked = true;
                        (e.Item as dynamic).TournamentCheckBoxImage = "Tourney_TickOn";
                    }
                }

               

            }


            catch (Exception error)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-Handle_ItemTapped " + error.Message);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        void OnBtnCancelClick(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        async void OnBtnJoinClick(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                List<string> TourneyData = new List<string>();

                // Keeps the ids of ticked items in list order. For example, with items A, B and C
                // where only A and C are ticked, this gives [A, C].
                TourneyData = (ModCommon.RunningTourneyList.Where(m => m.IsTourneyChecked == true).Select(m => m.TournamentId)).ToList();                



                if (TourneyData.Count > 0)
                {
                    // ActiveGameList holds the tables open already, those of these tournaments among them; a
                    // ticked tournament adds a table only when its table is not among them.
                    int NewTables = TourneyData.Count(id => !ModCommon.ActiveGameList.OfType<GameLobbyViewModel.ActiveTableTabModel>().Any(t => t.Tournamentid == id));
                    // A limit check that throws also lands here as true, since SetOpenTableLimit
                    // logs the error and falls through to its final return.
                    if (SetOpenTableLimit(NewTables) == true)
                    {
                        // The popup is removed before loading starts, and the loading message goes
                        // out before any tournament data is requested.
                        ClosePopup();
                        MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "AddGameLoadingPage");

                        for (int i = 0; i < TourneyData.Count; i++)
                        {
                            // Makes one request per ticked tournament id, in the order collected
                            // above.
                            vm.GetRunningTourneyData(TourneyData[i].ToString());
                        }

                        // Pops the top modal page only when one exists, so an empty modal stack is
                        // not popped.
                        if (this.Navigation.ModalStack.Count > 0)
                        {
                            await this.Navigation.PopModalAsync();
                        }


                    }
                    else
                    {
                        // Nothing is closed or requested when the limit would be passed, so the
                        // user can untick some items and try again.
                        CustomToast.LongMessage("You can play " + ModCommon.MaxTableOpenCount.ToString() + " tables at a time!!!");
                    }



                }

                else
                {
                    CustomToast.ShortMessage("Please select tournament to join!");
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error OnBtnJoinClick " + e.Message);
            }
        }




        public bool SetOpenTableLimit(int tableCount)
        {
            try
            {

                // The sum may reach the limit but not pass it. With 2 tables already open, 3
                // selected and a limit of 5, 2 + 3 = 5 and the join goes ahead.
                if ((ModCommon.ActiveGameList.Count + tableCount) > ModCommon.MaxTableOpenCount)
                {
                    return false;
                }
            }
            catch (Exception exception)
            {
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit {0} {1}", exception.Message, exception.StackTrace));

            }

            // Reached when the sum stays within the limit and also after a caught exception.
            return true;
        }

        public void ClosePopup()
        {
            try
            {
                // The check keeps a second close, for example after a join has already removed the
                // page, from trying to remove a page that is no longer on the popup stack.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error AutoPopupTournament ClosePopup " + e.Message + e.StackTrace);
            }
        }

        protected override void OnDisappearing()
        {

            try
            {

                base.OnDisappearing();
                IsPageOpen = false;
                // Emptying the shared list means the next OnAppearing binds nothing unless the
                // list is filled again first.
                ModCommon.RunningTourneyList.Clear();
            }
            catch (Exception ex)
            {
               
            }
        }
    }
}
