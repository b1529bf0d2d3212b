namespace MisaZa.UtilityClasses
{
    public static class AnimationCLS
    {
        public static string Icon_PopupBackground = "PopupBG";
        public static string Icon_PopupHeader = "PopupHeader";
        public static string Icon_PopupFooter = "PopupFooter";
        public static string Icon_PopupPageClose = "PopupClose";

        /// <summary>Whether the bet bar's last amount came from dragging its thumb.</summary>
        public static bool ifBetBarThumbScrolled;
    }
}
