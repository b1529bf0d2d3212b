using System.Collections.Generic;

namespace MisaZa.Models
{
    /// <summary>
    /// The player's registration in a tournament, its fees and its bounty, as the server tells them.
    /// </summary>
    public class TourRegData
    {
        public string TourID { get; set; }
        public string TourName { get; set; }
        public bool IsRegistered { get; set; }
        public string BountyType { get; set; }
        public string BountyFee { get; set; }
        public string BountyPool { get; set; }
        public string BountyDesc { get; set; }
        public string BountyPlayer { get; set; }
        public string BuyIn { get; set; }
        public string TourneyChips { get; set; }
        public string VipPoints { get; set; }
        public List<string> Tickets { get; set; } = new List<string>();
    }
}
