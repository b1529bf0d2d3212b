/*
 * Holds image resource names for the lobby and popup views, the two emoji tables, a flag shared by
 * the bet bar, and a sound player for game events. A sound plays by reading the volume setting,
 * loading the file named after the event id, and then playing it. Any failure is logged instead of
 * thrown.
 */
using Plugin.SimpleAudioPlayer;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace MisaZa.UtilityClasses
{
    public static class AnimationCLS
    {
        /// <summary>
        /// These are plain static fields, not constants, so any code can reassign a name, and
        /// readers get the new value the next time they read the field.
        /// </summary>
        public static string Icon_PopupBackground = "PopupBG";
        public static string Icon_PopupHeader = "PopupHeader";
        public static string Icon_PopupFooter = "PopupFooter";
        public static string Icon_PopupPageClose = "PopupClose";
        public static string HomeLobbyBG = "HomeLobbyBG";
        public static string Image_RowBg = "Image_RowBg";
        public static string Image_Badbeat = "Icon_IsBadbeat";
        public static string Image_Private = "Icon_IsPrivate";
        public static string Image_Anonymous = "Icon_IsAnonymous";
        public static string Image_Runittwice = "Icon_Runittwice";
        public static string Image_Fast = "Icon_Fast";
        public static string Image_Turbo = "Icon_Turbo";
        public static string Image_Waiting = "Icon_Waiting";
        public static string Image_SNG = "Icon_SNG";
        public static string Image_LateReg = "icon_late_reg";
        public static string Image_Reentry = "Icon_Reentry";
        public static string Image_Bounty = "Icon_Bounty";
        public static string Image_DoubleUp = "Icon_Doubleup";
        public static string Image_Cup = "Icon_Cup";
        public static string Image_Clock = "IconClock";
        public static string Image_User = "IconUser";
        /// <summary>
        /// Holds the same image name as Image_User.
        /// </summary>
        public static string Image_User1 = "IconUser";
        public static string Image_TourneyR = "label_r";
        public static string Image_TourneyA = "label_a";
        public static string newrowbg = "newrowbg";

        /// <summary>
        /// Plays the sound of a game event ("ENDTURN", "CARDSHUFF", "BET", ...) at the chosen volume.
        /// </summary>
        public static void PlayGameSoundEffect(string soundId)
        {
            // The catch covers a volume setting that does not parse and any error from the audio
            // player, so a game event never fails because of sound.
            try
            {
                var player = CrossSimpleAudioPlayer.Current;
                // The setting is parsed with the invariant culture, so "0.5" reads as one half on
                // any device; text that does not parse throws and skips the sound.
                player.Volume = double.Parse(SettingsImplementationChanges.MaxVolume, CultureInfo.InvariantCulture);
                // The file name is the id plus ".mp3", so "BET" gives "BET.mp3"; when Load returns
                // false, nothing plays and nothing is logged.
                if (player.Load(soundId + ".mp3"))
                    player.Play();
            }
            catch (Exception ex)
            {
                // Errors are only logged, never rethrown, so callers cannot tell whether the sound
                // played.
                ModCommon.TraceLog("Error AnimationCLS-PlayGameSoundEffect " + ex.Message);
            }
        }
        public static string IconCircle_PopupPageClose = "PopupCircleClose";

        /// <summary>The emojis a player throws at another seat: key sent to the table, image.</summary>
        public static Dictionary<string, string> objEmojiSpriteBtn = new Dictionary<string, string>
        {
            { "1", "Emoji1" }, { "2", "Emoji2" }, { "3", "Emoji3" }, { "4", "Emoji4" },
            { "5", "Emoji5" }, { "6", "Emoji6" }, { "7", "Emoji7" }, { "8", "Emoji8" }
        };

        /// <summary>The emojis a player shows at the own seat: key sent to the table, image.</summary>
        public static Dictionary<string, string> objOwnEmojiSpriteBtn = new Dictionary<string, string>
        {
            { "101", "OwnEmoji1" }, { "102", "OwnEmoji2" }, { "103", "OwnEmoji3" }, { "104", "OwnEmoji4" }
        };

        /// <summary>Whether the bet bar's last amount came from dragging its thumb.</summary>
        public static bool ifBetBarThumbScrolled;
    }
}
