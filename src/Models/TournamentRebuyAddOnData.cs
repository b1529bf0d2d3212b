/*
 * Plain holder for a tournament's rebuy or add-on offer. Costs, chips, counts and time are strings
 * as sent, and IsTwiseRebuy and IsDeactivateRebuy are its only flags.
 */
namespace MisaZa.Models
{
    /// <summary>A tournament's rebuy or add-on offer, as the server sends it.</summary>
    public class TournamentRebuyAddOnData
    {
        public string HeaderText { get; set; }
        public string TotalTime { get; set; }
        public bool IsTwiseRebuy { get; set; }
        public bool IsDeactivateRebuy { get; set; }
        public string EligibleBalance { get; set; }
        public string RubuyCost { get; set; }
        public string ChipsToAdded { get; set; }
        public string TotalRebuys { get; set; }
        public string AddOnChips { get; set; }
        public string AddOnAmount { get; set; }
    }
}
