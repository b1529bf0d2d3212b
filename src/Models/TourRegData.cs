using System.Collections.Generic;

namespace MisaZa.Models
{
    /// <summary>
    /// A tournament's fees, the player's tickets for it and its bounty, as the server tells them.
    /// </summary>
    public class TourRegData
    {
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
