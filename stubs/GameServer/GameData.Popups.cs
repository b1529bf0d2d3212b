// Stand-in of the game's server: the hands played (appended by the table's dealer), which the game table's popups read.
using System.Collections.Generic;

namespace GameServerStandIn
{
    /// <summary>One seat of a played hand: who, where, the hole cards ("AH,KH") and the chips before the hand.</summary>
    public class HandSeat
    {
        public string userId;
        public string nickname;
        public string position;
        public string cards;
        public double chips;
    }

    /// <summary>One action of a played hand; stage 0 pre-flop, 1 flop, 2 turn, 3 river, 4 showdown; type WIN for a pot won.</summary>
    public class HandAction
    {
        public int stage;
        public string userId;
        public string type;
        public double amount;
    }

    /// <summary>A hand played at a cash table (tournamentId 0) or in a tournament.</summary>
    public class PlayedHand
    {
        public int handId;
        public int gameId;
        public string tableId;
        public int tournamentId;
        public string startDate;
        public double smallBlind;
        public double bigBlind;
        public string board;
        public string strength;
        public List<HandSeat> players = new List<HandSeat>();
        public List<HandAction> actions = new List<HandAction>();
    }

    public partial class GameData
    {
        public List<PlayedHand> hands = new List<PlayedHand>();
    }
}
