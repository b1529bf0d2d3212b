// Stand-in of the game's server: the lobby's state (table flags, tournaments and their tables, tickets, the open-table limit).
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    /// <summary>The lobby flags of a cash table, by table id.</summary>
    public class TableFlags
    {
        public bool badBeat;
        public bool anonymous;
        public bool runItTwice;
        public bool fast;
        public bool turbo;
        public int waiting;
    }

    /// <summary>A player's entry in a tournament and what was paid for it.</summary>
    public class TourneyEntry
    {
        public string email;
        public string paidWith;
        public double amount;
        public string ticket;
    }

    /// <summary>A running tournament's table: a cash table's fields, its blind level and the chips of the players who hold
    /// a seat at it, by e-mail (a seat's stack goes back here when its player leaves the table).</summary>
    public class TourneyTable : CashTable
    {
        public int level;
        public Dictionary<string, double> chips = new Dictionary<string, double>();
        [JsonIgnore] public Tournament tourney;
        [JsonIgnore] public Dictionary<string, int> rebuys = new Dictionary<string, int>();
        [JsonIgnore] public List<string> deal;
        [JsonIgnore] public bool finished;
    }

    public class Tournament
    {
        public string tourId;
        public string tourName;
        public string gameType;
        public string status;
        public string startTime;
        public bool sitAndGo;
        public bool lateReg;
        public bool turbo;
        public bool fast;
        public bool reEntry;
        public bool doubleUp;
        public int reBuys;
        public int addOns;
        public int levelTime;
        public double prize;
        public double buyIn;
        public double tourneyChipsFee;
        public double vipPointsFee;
        public string ticket;
        public string bountyType;
        public double bountyFee;
        public double bountyPool;
        public string bountyDesc;
        public double bountyPlayer;
        public double startChips;
        public List<TourneyEntry> registered = new List<TourneyEntry>();
        public List<TourneyTable> tables = new List<TourneyTable>();
        /// <summary>At its tables: rebuy and add-on (cost, chips), how long an offer and the ICM deal stay open (no deal
        /// at 0), each paid place's percent of the prize, the blind levels ("10/20"), the turn time and the time bank.</summary>
        public double rebuyCost, rebuyChips, addOnCost, addOnChips;
        public int offerSeconds, dealSeconds, moveTime, bonusTime;
        public List<double> payouts = new List<double>();
        public List<string> levels = new List<string>();

        /// <summary>Each table plays the tournament's game at the blinds of its level.</summary>
        [OnDeserialized]
        void SetTables(StreamingContext context)
        {
            foreach (var table in tables)
            {
                var blinds = levels[table.level - 1].Split('/');
                table.tourney = this;
                table.gameType = gameType;
                table.smallBlind = double.Parse(blinds[0], CultureInfo.InvariantCulture);
                table.bigBlind = double.Parse(blinds[1], CultureInfo.InvariantCulture);
            }
        }
    }

    public partial class GameData
    {
        public int openTableLimit;
        public Dictionary<string, TableFlags> tableFlags = new Dictionary<string, TableFlags>();
        public List<Tournament> tournaments = new List<Tournament>();
        public Dictionary<string, List<string>> playerTickets = new Dictionary<string, List<string>>();
    }
}
