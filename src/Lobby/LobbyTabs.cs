using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.Lobby
{
    /// <summary>
    /// The game-type tabs and the rotate gesture that the cash game lobby and the tournament lobby share.
    /// </summary>
    public static class LobbyTabs
    {
        /// <summary>
        /// Shows the lobby's tab of a game type ("" for all, "HOLDEM", "OMAHA") as chosen: its On image over its Off
        /// one. Gives the game type back.
        /// </summary>
        public static string Show(Page lobby, string gameType)
        {
            try
            {
                foreach (var (tab, type) in new[] { ("BtnAllGames", ""), ("BtnTexas", "HOLDEM"), ("BtnOmaha", "OMAHA") })
                {
                    lobby.FindByName<Image>(tab + "_Over").Opacity = gameType == type ? 1 : 0;
                    lobby.FindByName<Image>(tab).Opacity = gameType == type ? 0 : 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LobbyTabs-Show " + ex.Message);
            }
            return gameType;
        }

        /// <summary>
        /// The rotate gesture switches between the list and the two-column grid.
        /// </summary>
        public static void Rotate(View list, View grid)
        {
            grid.IsVisible = list.IsVisible;
            list.IsVisible = !grid.IsVisible;
        }
    }
}
