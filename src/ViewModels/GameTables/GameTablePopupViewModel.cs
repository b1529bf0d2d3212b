/*
 * Keeps the bindable state of the game table's popups: the hand history header, note colours and
 * tag text, the shown player's name, id, image and mute flag, and career figures. Every property
 * setter goes through Set. GetProfileDataOnTable fetches one player's figures from the web API and
 * copies them into the career properties. The static GetTableHandHistory turns each hand the API
 * returns for the signed-in player into a HandHistoryItem row by splitting comma-separated card
 * lists. Both methods log any exception and return whatever they hold at that point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MisaZa.ViewModels.GameTables
{
    /// <summary>
    /// The game table's popups: hand history header, another player's note, profile and career figures.
    /// </summary>
    public class GameTablePopupViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the bindings that a property changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value without comparing it to the old one, so even an unchanged assignment
        /// notifies the bindings; the result is always true.
        /// </summary>
        bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        string _HHCurentHandNo, _HHCurentHandStartDate, _HHCurentHandBlinds, _HHTourId;
        public string HHCurentHandNo { get => _HHCurentHandNo; set => Set(ref _HHCurentHandNo, value); }
        public string HHCurentHandStartDate { get => _HHCurentHandStartDate; set => Set(ref _HHCurentHandStartDate, value); }
        public string HHCurentHandBlinds { get => _HHCurentHandBlinds; set => Set(ref _HHCurentHandBlinds, value); }
        public string HHTourId { get => _HHTourId; set => Set(ref _HHTourId, value); }

        /// <summary>
        /// _NoteColorCode and _TagText start empty while the six slot colours start null; the
        /// TagText setter also turns null into empty, so TagText is never null.
        /// </summary>
        string _FNoteColor, _SNoteColor, _TNoteColor, _FourNoteColor, _FifthNoteColor, _SixNoteColor, _NoteColorCode = "", _TagText = "";
        public string FNoteColor { get => _FNoteColor; set => Set(ref _FNoteColor, value); }
        public string SNoteColor { get => _SNoteColor; set => Set(ref _SNoteColor, value); }
        public string TNoteColor { get => _TNoteColor; set => Set(ref _TNoteColor, value); }
        public string FourNoteColor { get => _FourNoteColor; set => Set(ref _FourNoteColor, value); }
        public string FifthNoteColor { get => _FifthNoteColor; set => Set(ref _FifthNoteColor, value); }
        public string SixNoteColor { get => _SixNoteColor; set => Set(ref _SixNoteColor, value); }
        public string NoteColorCode { get => _NoteColorCode; set => Set(ref _NoteColorCode, value); }
        public string TagText { get => _TagText; set => Set(ref _TagText, value ?? ""); }

        Color _PlayerCodeColor = Color.Transparent;
        public Color PlayerCodeColor { get => _PlayerCodeColor; set => Set(ref _PlayerCodeColor, value); }

        bool _IsPlayerMute;
        public bool IsPlayerMute { get => _IsPlayerMute; set => Set(ref _IsPlayerMute, value); }

        string _lblUserName, _lblUserId, _PlayerImageURL;
        public string lblUserName { get => _lblUserName; set => Set(ref _lblUserName, value); }
        public string lblUserId { get => _lblUserId; set => Set(ref _lblUserId, value); }
        public string PlayerImageURL { get => _PlayerImageURL; set => Set(ref _PlayerImageURL, value); }

        double _Career_VIPI;
        /// <summary>
        /// The four career counts start as "0" so the labels show zero before any reply; they keep
        /// their last values when a later fetch fails or returns null.
        /// </summary>
        string _Career_TotalHands = "0", _Career_TotalGames = "0", _Career_Winner = "0", _Career_Fish = "0", _lblEmojiCount, _lblTimeBankCount;
        public double Career_VIPI { get => _Career_VIPI; set => Set(ref _Career_VIPI, value); }
        public string Career_TotalHands { get => _Career_TotalHands; set => Set(ref _Career_TotalHands, value); }
        public string Career_TotalGames { get => _Career_TotalGames; set => Set(ref _Career_TotalGames, value); }
        public string Career_Winner { get => _Career_Winner; set => Set(ref _Career_Winner, value); }
        public string Career_Fish { get => _Career_Fish; set => Set(ref _Career_Fish, value); }
        public string lblEmojiCount { get => _lblEmojiCount; set => Set(ref _lblEmojiCount, value); }
        public string lblTimeBankCount { get => _lblTimeBankCount; set => Set(ref _lblTimeBankCount, value); }

        /// <summary>
        /// Fetches a player's career figures from the web API and shows them in the career labels.
        /// </summary>
        public async Task<ProfileDataOnTable> GetProfileDataOnTable(string userId)
        {
            // Stays null when the call or the parse throws, or when the reply deserializes to
            // null, so a null result tells the caller that no figures were shown.
            ProfileDataOnTable data = null;
            try
            {
                // The request body is a ProfileDataOnTable with only UserId set.
                string json = await WebServiceCall.GetDataFromAPI("GetProfileDataOnTable", new ProfileDataOnTable { UserId = userId });
                data = JsonConvert.DeserializeObject<ProfileDataOnTable>(json);
                if (data != null)
                {
                    Career_VIPI = data.VPIP;
                    // The counts are turned into strings with the default ToString, while VPIP is
                    // kept as a double.
                    Career_TotalHands = data.TotalHands.ToString();
                    Career_TotalGames = data.TotalGames.ToString();
                    Career_Winner = data.HandsWon.ToString();
                    Career_Fish = data.HandsLost.ToString();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTablePopupViewModel-GetProfileDataOnTable " + ex.Message);
            }
            return data;
        }

        /// <summary>
        /// The hands the signed-in player played at a table (or in a tournament), newest first, as rows of the hand history list.
        /// </summary>
        public static async Task<ObservableCollection<object>> GetTableHandHistory(string tableId, int tournamentId)
        {
            // Returned even after an exception, so a failure mid-loop yields the rows built so far
            // and a failed call yields an empty list.
            var list = new ObservableCollection<object>();
            try
            {
                var filter = new HandListFilter { UserId = App.objMainUserViewModel.UserId, TableId = tableId, TournamentId = tournamentId };
                string json = await WebServiceCall.GetDataFromAPI("GetHandListData", filter);
                // A reply that deserializes to null is treated as no hands; rows keep the order of
                // the reply.
                foreach (var hand in JsonConvert.DeserializeObject<List<HandListData>>(json) ?? new List<HandListData>())
                {
                    // RemoveEmptyEntries drops blank items, so "AS,,KD" gives two cards, and a
                    // null or empty string gives none.
                    string[] mine = (hand.MyCards ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] board = (hand.BoardCards ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Returns null past the end of the array, so missing slots stay null instead
                    // of throwing; a hand with two own cards leaves MyCard3 to MyCard7 null. Cards
                    // beyond the seventh own card or the fifth board card are not shown.
                    Func<string[], int, string> at = (cards, i) => i < cards.Length ? cards[i] : null;
                    // Own cards are lower-cased and prefixed with ModCommon.FaceCardPrefix, so
                    // "AS" becomes that prefix followed by "as"; board cards are kept exactly as
                    // the reply spells them.
                    Func<int, string> myCard = i => at(mine, i) == null ? null : ModCommon.FaceCardPrefix + at(mine, i).ToLowerInvariant();
                    list.Add(new HandHistoryItem
                    {
                        HandNumber = hand.HandId,
                        PlayerName = hand.PlayerName,
                        MyCard1 = myCard(0), MyCard2 = myCard(1), MyCard3 = myCard(2), MyCard4 = myCard(3),
                        MyCard5 = myCard(4), MyCard6 = myCard(5), MyCard7 = myCard(6),
                        OpenCard1 = at(board, 0), OpenCard2 = at(board, 1), OpenCard3 = at(board, 2),
                        OpenCard4 = at(board, 3), OpenCard5 = at(board, 4)
                    });
                }
            }
            catch (Exception ex)
            {
                // The error text goes only to the trace log, so callers cannot tell an error from
                // a table with no hands.
                ModCommon.TraceLog("Error GameTablePopupViewModel-GetTableHandHistory " + ex.Message);
            }
            return list;
        }
    }
}
