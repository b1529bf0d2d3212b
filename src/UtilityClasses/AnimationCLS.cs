namespace MisaZa.UtilityClasses
{
    public static class AnimationCLS
    {
        public static string Icon_PopupBackground = "PopupBG";
        public static string Icon_PopupHeader = "PopupHeader";
        public static string Icon_PopupFooter = "PopupFooter";
        public static string Icon_PopupPageClose = "PopupClose";
        public static string IconCircle_PopupPageClose = "PopupCircleClose";
    }
}
