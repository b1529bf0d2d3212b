namespace MisaZa.UtilityClasses
{
    public static class GameUtils
    {
        /// <summary>Whether the player's withdrawals need a verified account.</summary>
        public static bool SecureWithdrawals;

        /// <summary>The player's account state ("LINKING" while not verified).</summary>
        public static string Type = "";

        /// <summary>
        /// The names of the app's custom buttons.
        /// </summary>
        public static string getCustomButtons()
        {
            return "";
        }
    }
}
