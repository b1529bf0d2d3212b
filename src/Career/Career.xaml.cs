using System;
using System.Collections.Generic;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Career
{
    /// <summary>
    /// The user's career: the sessions of the game type chosen in the career menu (date, session, hands, balance).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Career : ContentPage
    {
        public Career()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            var rowTemplate = new DataTemplate();
            var rowLoader = new SessionRowTemplate { root = this };
            rowLoader.parentValues = new object[] { rowTemplate, SessionList, this };
            ((IDataTemplate)rowTemplate).LoadTemplate = rowLoader.LoadDataTemplate;
            SessionList.ItemTemplate = rowTemplate;
            CareerMenu.ClubItemClicked += LoadSessions;
            // The menu starts with Texas Hold'em chosen.
            LoadSessions("CashGameTexas");
        }

        /// <summary>
        /// Shows the user's sessions of one game type (a key of the career menu).
        /// </summary>
        public async void LoadSessions(string gameType)
        {
            try
            {
                string reply = await WebServiceCall.GetDataFromAPI("CareerSessions", new { UserEmail = App.objMainUserViewModel.UserEmail, GameType = gameType });
                var sessions = JsonConvert.DeserializeObject<List<CareerSessionRow>>(reply) ?? new List<CareerSessionRow>();
                SessionList.ItemsSource = sessions;
                lblNoSessions.IsVisible = sessions.Count == 0;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Career-LoadSessions " + ex.Message);
            }
        }

        /// <summary>
        /// Goes back to the page that opened the career.
        /// </summary>
        async void OnBtnClosePage(object sender, EventArgs args)
        {
            try
            {
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Career-OnBtnClosePage " + ex.Message);
            }
        }

        private sealed partial class SessionRowTemplate
        {
            internal Career root;
            internal object[] parentValues;
        }
    }
}
