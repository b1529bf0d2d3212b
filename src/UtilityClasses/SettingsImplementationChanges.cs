using System.Collections.Generic;
using MisaZa.Models;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MisaZa.UtilityClasses
{
    public static class SettingsImplementationChanges
    {
        private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>The chosen language, "en" or "hi".</summary>
        public static string Lang
        {
            get => AppSettings.GetValueOrDefault(nameof(Lang), "en");
            set => AppSettings.AddOrUpdateValue(nameof(Lang), value);
        }

        /// <summary>Empty until a language has been chosen once.</summary>
        public static string ShowLangPopup
        {
            get => AppSettings.GetValueOrDefault(nameof(ShowLangPopup), "");
            set => AppSettings.AddOrUpdateValue(nameof(ShowLangPopup), value);
        }
        /// <summary>The sound volume, "0" to "1".</summary>
        public static string MaxVolume
        {
            get => AppSettings.GetValueOrDefault(nameof(MaxVolume), "1");
            set => AppSettings.AddOrUpdateValue(nameof(MaxVolume), value);
        }

        /// <summary>Every game sound is off.</summary>
        public static bool IsMuteAll { get => AppSettings.GetValueOrDefault(nameof(IsMuteAll), false); set => AppSettings.AddOrUpdateValue(nameof(IsMuteAll), value); }
        /// <summary>The sound of each game event is off.</summary>
        public static bool IsTurnEnd { get => AppSettings.GetValueOrDefault(nameof(IsTurnEnd), false); set => AppSettings.AddOrUpdateValue(nameof(IsTurnEnd), value); }
        public static bool IsCardShuffle { get => AppSettings.GetValueOrDefault(nameof(IsCardShuffle), false); set => AppSettings.AddOrUpdateValue(nameof(IsCardShuffle), value); }
        public static bool IsYourTurn { get => AppSettings.GetValueOrDefault(nameof(IsYourTurn), false); set => AppSettings.AddOrUpdateValue(nameof(IsYourTurn), value); }
        public static bool IsPlayerFold { get => AppSettings.GetValueOrDefault(nameof(IsPlayerFold), false); set => AppSettings.AddOrUpdateValue(nameof(IsPlayerFold), value); }
        public static bool IsPlayerBet { get => AppSettings.GetValueOrDefault(nameof(IsPlayerBet), false); set => AppSettings.AddOrUpdateValue(nameof(IsPlayerBet), value); }
        public static bool IsPlayerCheck { get => AppSettings.GetValueOrDefault(nameof(IsPlayerCheck), false); set => AppSettings.AddOrUpdateValue(nameof(IsPlayerCheck), value); }
        public static bool IsPlayerAllIn { get => AppSettings.GetValueOrDefault(nameof(IsPlayerAllIn), false); set => AppSettings.AddOrUpdateValue(nameof(IsPlayerAllIn), value); }
        public static bool IsPlayerRaise { get => AppSettings.GetValueOrDefault(nameof(IsPlayerRaise), false); set => AppSettings.AddOrUpdateValue(nameof(IsPlayerRaise), value); }
        public static bool IsCardDeal { get => AppSettings.GetValueOrDefault(nameof(IsCardDeal), false); set => AppSettings.AddOrUpdateValue(nameof(IsCardDeal), value); }
        public static bool IsChipMove { get => AppSettings.GetValueOrDefault(nameof(IsChipMove), false); set => AppSettings.AddOrUpdateValue(nameof(IsChipMove), value); }

        /// <summary>Whether the game sound of that id of the sound list ("ENDTURN", "POT", ...) is off; a sound not on the list is never played.</summary>
        public static bool IsSoundOff(string soundId) => IsMuteAll || soundId switch
        {
            "ENDTURN" => IsTurnEnd, "CARDSHUFF" => IsCardShuffle, "YOURTURN" => IsYourTurn, "POT" => IsChipMove, "DEALCARD" => IsCardDeal,
            "CHECK" => IsPlayerCheck, "BET" => IsPlayerBet, "RAISE" => IsPlayerRaise, "FOLD" => IsPlayerFold, "ALLIN" => IsPlayerAllIn, _ => true
        };

        /// <summary>The table design, face-card deck and card back of the game table.</summary>
        public static string TABLENAME { get => AppSettings.GetValueOrDefault(nameof(TABLENAME), "GameTable1"); set => AppSettings.AddOrUpdateValue(nameof(TABLENAME), value); }
        public static string CARDDECK { get => AppSettings.GetValueOrDefault(nameof(CARDDECK), "facecards1"); set => AppSettings.AddOrUpdateValue(nameof(CARDDECK), value); }
        public static string BACKCARDNAME { get => AppSettings.GetValueOrDefault(nameof(BACKCARDNAME), "backcard3"); set => AppSettings.AddOrUpdateValue(nameof(BACKCARDNAME), value); }

        /// <summary>The chat's colours ("#RRGGBB"), font size ("Small", "Medium", "Large") and whether emoticons are off.</summary>
        public static string DealerChatColor { get => AppSettings.GetValueOrDefault(nameof(DealerChatColor), "#FFFFFF"); set => AppSettings.AddOrUpdateValue(nameof(DealerChatColor), value); }
        public static string PlayerChatColor { get => AppSettings.GetValueOrDefault(nameof(PlayerChatColor), "#F7C639"); set => AppSettings.AddOrUpdateValue(nameof(PlayerChatColor), value); }
        public static string WinningTextColor { get => AppSettings.GetValueOrDefault(nameof(WinningTextColor), "#4CAF50"); set => AppSettings.AddOrUpdateValue(nameof(WinningTextColor), value); }
        public static string ChatFontSize { get => AppSettings.GetValueOrDefault(nameof(ChatFontSize), "Medium"); set => AppSettings.AddOrUpdateValue(nameof(ChatFontSize), value); }
        public static bool IsDisableEmoticons { get => AppSettings.GetValueOrDefault(nameof(IsDisableEmoticons), false); set => AppSettings.AddOrUpdateValue(nameof(IsDisableEmoticons), value); }

        /// <summary>The notes kept on other players (JSON of player id to note).</summary>
        public static string PlayerNoteData
        {
            get => AppSettings.GetValueOrDefault(nameof(PlayerNoteData), "");
            set { AppSettings.AddOrUpdateValue(nameof(PlayerNoteData), value); _ObjPlayerNoteSource = value; }
        }

        private static Dictionary<string, PlayerNoteDetails> _ObjPlayerNote;
        private static string _ObjPlayerNoteSource;

        /// <summary>The notes kept on other players, by player id, as last stored in PlayerNoteData.</summary>
        public static Dictionary<string, PlayerNoteDetails> ObjPlayerNote
        {
            get
            {
                string stored = PlayerNoteData;
                if (_ObjPlayerNote == null || stored != _ObjPlayerNoteSource)
                {
                    _ObjPlayerNote = JsonConvert.DeserializeObject<Dictionary<string, PlayerNoteDetails>>(stored) ?? new Dictionary<string, PlayerNoteDetails>();
                    _ObjPlayerNoteSource = stored;
                }
                return _ObjPlayerNote;
            }
        }

        /// <summary>Pre-flop quick-bet button 1 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn1
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn1), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn1), value);
        }

        /// <summary>Pre-flop quick-bet button 2 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn2
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn2), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn2), value);
        }

        /// <summary>Pre-flop quick-bet button 3 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn3
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn3), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn3), value);
        }

        /// <summary>Pre-flop quick-bet button 4 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn4
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn4), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn4), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 1.</summary>
        public static string PreRange1
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange1), "2");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange1), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 2.</summary>
        public static string PreRange2
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange2), "3");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange2), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 3.</summary>
        public static string PreRange3
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange3), "4");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange3), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 4.</summary>
        public static string PreRange4
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange4), "5");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange4), value);
        }

        /// <summary>Post-flop quick-bet button 1: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn1
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn1), "1/2 Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn1), value);
        }

        /// <summary>Post-flop quick-bet button 2: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn2
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn2), "2/3 Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn2), value);
        }

        /// <summary>Post-flop quick-bet button 3: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn3
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn3), "3/4 Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn3), value);
        }

        /// <summary>Post-flop quick-bet button 4: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn4
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn4), "% of Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn4), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 1 ("% of Pot").</summary>
        public static string PostRange1
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange1), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange1), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 2 ("% of Pot").</summary>
        public static string PostRange2
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange2), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange2), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 3 ("% of Pot").</summary>
        public static string PostRange3
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange3), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange3), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 4 ("% of Pot").</summary>
        public static string PostRange4
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange4), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange4), value);
        }
    }
}
