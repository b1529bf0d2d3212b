// Stand-in of the game's server: the state of the game tables (seats' stacks, the hand being played, tournaments).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public partial class GameData
    {
        /// <summary>Players the server seats and plays (they check or call): all at a tournament's table, and at a cash table one
        /// more before each hand while it has a free seat.</summary>
        public List<string> housePlayers = new List<string>();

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
        /// <summary>What the table has been sent since the hand began, but the seats: a seated player who opens the table again gets it.</summary>
        public List<string> lines = new List<string>();
        /// <summary>The hand as the hand history keeps it; appended to GameData.hands when it ends.</summary>
        public PlayedHand record;
    }
}
