/*
 * Fills the hand-history popup from objHandHistoryList: with entries it shows the hand labels,
 * passes Blinds and TourneyId to vm, binds the list and opens the first hand through OnHandTap;
 * with none it shows only the no-hands label.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.Models;
using MisaZa.Views.ActionButton;
using MisaZa.Views.CommanPages;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using MisaZa.Views.CocossharpGameTable;
using Rg.Plugins.Popup.Contracts;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        private async Task LoadHandHistory()
        {
            try
            {
                if (objHandHistoryList.Count > 0)
                {
                    lblNoHandsPlayed.IsVisible = false;
                    lblHandNumber.IsVisible = true;
                    lblHandBlinds.IsVisible = true;
                    // The tour id label is switched on only for tourneys and left untouched
                    // otherwise.
                    if (IsTourney)
                    {
                        lblTourId.IsVisible = true;
                    }
                    vm.HHCurentHandBlinds = Blinds;
                    vm.HHTourId = TourneyId;
                    HandHistoryListview.ItemsSource = objHandHistoryList;
                    // HandNumber is resolved at run time through dynamic, so a missing property
                    // throws into the catch below.
                    OnHandTap(Convert.ToInt32(((dynamic)objHandHistoryList[0]).HandNumber));
                }
                else
                {
                    LastHandDetails.IsVisible = false;
                    HandHistoryListGrid.IsVisible = false;
                    lblNoHandsPlayed.IsVisible = true;
                }
            }
            catch (Exception exp)
            {
                // The error is only logged, so an awaiting caller never sees the failure.
                ModCommon.TraceLog($"Hand History LoadHandHistory() {exp.Message} {exp.StackTrace}");
            }
        }
    }
}
