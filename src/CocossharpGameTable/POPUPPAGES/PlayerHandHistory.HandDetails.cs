/*
 * Declares plain data classes for a hand's history: a wrapper holds a list of status entries, and
 * each entry carries its action details and a list of per-player rows.
 */
using ModernHttpClient;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
    }

    public class HandHistoryDetails
    {
        public HandLevelDetails ObjGamestatus { get; set; }
    }

    /// <summary>
    /// Inheriting from List makes this class the collection itself, with no members of its own.
    /// </summary>
    public class HandLevelDetails : List<HandHDetails>
    {
    }

    public class HandHDetails
    {
        public string GameStatus { get; set; }
        public string ActionValues { get; set; }
        public double ActionAmount { get; set; }
        /// <summary>
        /// Kept as a string, so no date parsing or format check happens here.
        /// </summary>
        public string TransDate { get; set; }
        public List<HandPlayerDetails> GHH { get; set; }
    }

    public class HandPlayerDetails
    {
        public string Userid { get; set; }
        public string Nickname { get; set; }
        public string PlayerPosition { get; set; }
        public double PlayerCurrentCredit { get; set; }
        public string ActionType { get; set; }
        public double ActionAmount { get; set; }
    }
}
