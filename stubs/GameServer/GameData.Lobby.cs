// Stand-in of the game's server: the lobby's state (table flags, tournaments, tickets, the open-table limit).
using System.Collections.Generic;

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

    /// <summary>A running tournament's table: the players at it, by e-mail, with their chips.</summary>
    public class TourneyTable
    {
        public string tableId;
        public int level;
        public Dictionary<string, double> chips = new Dictionary<string, double>();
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
    }

    public partial class GameData
    {
        public int openTableLimit;
        public Dictionary<string, TableFlags> tableFlags = new Dictionary<string, TableFlags>();
        public List<Tournament> tournaments = new List<Tournament>();
        public Dictionary<string, List<string>> playerTickets = new Dictionary<string, List<string>>();
    }
}
