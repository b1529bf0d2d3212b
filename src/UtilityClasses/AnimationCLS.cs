using System.Collections.Generic;

namespace MisaZa.UtilityClasses
{
    public static class AnimationCLS
    {
        public static string Icon_PopupBackground = "PopupBG";
        public static string Icon_PopupHeader = "PopupHeader";
        public static string Icon_PopupFooter = "PopupFooter";
        public static string Icon_PopupPageClose = "PopupClose";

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
    }
}
