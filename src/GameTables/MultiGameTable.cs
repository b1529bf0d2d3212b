using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables
{
    /// <summary>
    /// The tables the player has open and the game table page that shows one of them (ModCommon.ImplemultiTable).
    /// </summary>
    public class MultiGameTable : IMultiGameTable
    {
        public static MultiGameTable Current;

        public List<string> OpenTableIds = new List<string>();

        /// <summary>The table last notified: the one the page shows.</summary>
        public string LastTableId;

        public GameTable Page;

        public MultiGameTable()
        {
            Current = this;
        }

        /// <summary>
        /// Adds the table (a row with a tableid, or the id itself) and shows it on the open page.
        /// </summary>
        public void NotifyMultiGameTableControl(object tableItem)
        {
            try
            {
                string tableId = tableItem as string ?? Convert.ToString(((dynamic)tableItem).tableid);
                if (!OpenTableIds.Contains(tableId))
                    OpenTableIds.Add(tableId);
                LastTableId = tableId;
                if (Page != null && Page.TableId != tableId)
                {
                    Page.Dispose();
                    Application.Current.MainPage.Navigation.PopModalAsync(false);
                    OpenGameTable();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-NotifyMultiGameTableControl " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the game table page for the table last notified.
        /// </summary>
        public void OpenGameTable()
        {
            try
            {
                if (LastTableId == null)
                    return;
                Page = new GameTable(LastTableId);
                ModCommon.IsGameTableOpen = true;
                Application.Current.MainPage.Navigation.PushModalAsync(Page);
                PopupNavigation.Instance.RemovePageAsync(App.CurrentApp.GameLoadingPage);
                // The server answers with the table as it stands.
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("WATCHTABLE\t" + LastTableId + "\n");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-OpenGameTable " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the open table of that id ("tournamentid-tableid" for a tournament table) and leaves it on the
        /// server, as the table's own exit does.
        /// </summary>
        public void CloseTable(string id)
        {
            try
            {
                string tableId = id.Substring(id.IndexOf('-') + 1);
                if (Page != null && Page.TableId == tableId)
                    Page.CloseTable();
                else if (OpenTableIds.Remove(tableId))
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("EXITTABLE\t" + tableId + "\n");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-CloseTable " + ex.Message);
            }
        }

        /// <summary>
        /// The page has closed.
        /// </summary>
        public void TableClosed(GameTable table)
        {
            if (Page == table)
                Page = null;
        }
    }
}
