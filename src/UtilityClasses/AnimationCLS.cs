using Plugin.SimpleAudioPlayer;
using System;
using System.Globalization;

namespace MisaZa.UtilityClasses
{
    public static class AnimationCLS
    {
        public static string Icon_PopupBackground = "PopupBG";
        public static string Icon_PopupHeader = "PopupHeader";
        public static string Icon_PopupFooter = "PopupFooter";
        public static string Icon_PopupPageClose = "PopupClose";
        public static string newrowbg = "newrowbg";

        /// <summary>
        /// Plays the sound of a game event ("ENDTURN", "CARDSHUFF", "BET", ...) at the chosen volume.
        /// </summary>
        public static void PlayGameSoundEffect(string soundId)
        {
            try
            {
                var player = CrossSimpleAudioPlayer.Current;
                player.Volume = double.Parse(SettingsImplementationChanges.MaxVolume, CultureInfo.InvariantCulture);
                if (player.Load(soundId + ".mp3"))
                    player.Play();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AnimationCLS-PlayGameSoundEffect " + ex.Message);
            }
        }
    }
}
