// Stand-in of the game's server: the state of the game tables (seats' stacks, the hand being played, tournaments).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public partial class GameData
    {
        /// <summary>Players the server seats and plays (they check or call) when a table needs opponents.</summary>
        public List<string> housePlayers = new List<string>();

        /// <summary>Tournament tables: a cash table's fields plus the tournament's rules.</summary>
        public List<TourneyCashTable> tourneyTables = new List<TourneyCashTable>();

        /// <summary>The sponsor shown on the tables: logo file and page path under the server's address.</summary>
        public string sponsorLogo;
        public string sponsorPage;

        /// <summary>Seed of the dealer's shuffles (hand n uses deckSeed + n).</summary>
        public int deckSeed;
    }

    public partial class CashTable
    {
        [JsonIgnore] public double[] stacks;
        [JsonIgnore] public TableHand hand;
        [JsonIgnore] public int handCount;
        [JsonIgnore] public int dealer = -1;
        [JsonIgnore] public bool nextHandScheduled;
    }

    public class TourneyCashTable : CashTable
    {
        public string tourneyName;
        public string tourId;
        public double startingChips;
        public double rebuyCost;
        public double rebuyChips;
        public int maxRebuys;
        public double addOnCost;
        public double addOnChips;
        public int offerSeconds;
        public int dealSeconds;
        public List<double> prizes = new List<double>();
        [JsonIgnore] public Dictionary<string, int> rebuys = new Dictionary<string, int>();
        [JsonIgnore] public List<string> deal;
        [JsonIgnore] public bool finished;
    }

    /// <summary>The hand being played at a table; seats are indexes into the table's seated list.</summary>
    public class TableHand
    {
        public List<int> deck = new List<int>();
        public List<int> board = new List<int>();
        public int[][] hole;
        public bool[] inHand;
        public bool[] acted;
        public double[] bet;
        public double[] committed;
        public int street;
        public double currentBet;
        public double lastRaise;
        public int toAct = -1;
        /// <summary>The hand as the hand history keeps it; appended to GameData.hands when it ends.</summary>
        public PlayedHand record;
    }
}
