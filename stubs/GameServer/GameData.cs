// Stand-in of the game's server: the state it starts from (GameData.json) and changes as commands arrive.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace GameServerStandIn
{
    public partial class Player
    {
        public string userId;
        public string email;
        public string password;
        public int skinId;
        public bool emailVerified;
        public string profileImage;
        public double chips;
        public double tourneyChips;
        public double vipChips;
        public bool playMoney;
        [JsonIgnore] public bool loggedIn;
    }

    /// <summary>A cash table; seated holds the e-mails of the players at it, by seat.</summary>
    public partial class CashTable
    {
        public string tableId;
        public string tableName;
        public int gameId;
        public string gameType;
        public string stakeType;
        public double smallBlind;
        public double bigBlind;
        public double minBuyIn;
        public double maxBuyIn;
        public int maxPlayers;
        public string password;
        public double rake;
        public double rakeCap;
        public List<string> seated = new List<string>();
    }

    public partial class GameData
    {
        public List<Player> players = new List<Player>();
        public List<CashTable> tables = new List<CashTable>();

        public static GameData Load(string path) => JsonConvert.DeserializeObject<GameData>(File.ReadAllText(path));

        public Player FindByEmail(string email) => players.Find(p => string.Equals(p.email, email, System.StringComparison.OrdinalIgnoreCase));
    }
}
