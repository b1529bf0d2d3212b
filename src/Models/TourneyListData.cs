/*
 * Plain holder for one tournament lobby row, made of the server's values and flags. It has one
 * derived property, which picks the game icon from GameType.
 */
namespace MisaZa.Models
{
    /// <summary>
    /// A row of the tournament lobby, as the server lists it.
    /// </summary>
    public class TourneyListData
    {
        public string TourID { get; set; }
        public string TourName { get; set; }
        public string GameType { get; set; }
        public string ColorCode { get; set; }
        public string Status { get; set; }
        public string StartAndTime { get; set; }
        public bool IsSTT { get; set; }
        public bool IsLateReg { get; set; }
        public bool IsPassword { get; set; }
        public bool IsTourbo { get; set; }
        public bool IsFast { get; set; }
        public bool IsReEntry { get; set; }
        public bool IsBounty { get; set; }
        public bool IsDoubleUp { get; set; }
        /// <summary>
        /// ReBuys, AddOns and LevelTime are the only numeric fields; the prize, buy-in and players
        /// are text.
        /// </summary>
        public int ReBuys { get; set; }
        public int AddOns { get; set; }
        public int LevelTime { get; set; }
        public string WinningAmt { get; set; }
        public string BuyInPts { get; set; }
        public string Players { get; set; }
        public string HeaderImageURL { get; set; }
        public bool IsRegistered { get; set; }
        /// <summary>
        /// Only the exact text "OMAHA" gives Icon_Omaha. Any other value, including null or
        /// "Omaha", falls through to Icon_Holdem.
        /// </summary>
        public string ShowGameType => GameType == "OMAHA" ? "Icon_Omaha" : "Icon_Holdem";
    }
}
