// Stand-in of the game's server: the lobby's routes (cash tables, tournaments, the player's active tables) and the
// tournament registration commands, answered from GameData and changing it.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        static string Name(string email) => email.Split('@')[0];

        Tournament FindTourney(string tourId) => Data.tournaments.Find(t => t.tourId == tourId);

        static string Field(string body, string name) => (string)JObject.Parse(string.IsNullOrEmpty(body) ? "{}" : body)[name] ?? "";

        [Http("api/GetCashTables")]
        string GetCashTables(HttpListenerRequest r, string body)
        {
            return JsonConvert.SerializeObject(Data.tables.Select(t =>
            {
                Data.tableFlags.TryGetValue(t.tableId, out var flags);
                flags = flags ?? new TableFlags();
                int seated = t.seated.Count(s => s != "");
                return new
                {
                    TableID = t.tableId, TableName = t.tableName, GameID = t.gameId, GameType = t.gameType,
                    Blinds = Num(t.smallBlind) + "/" + Num(t.bigBlind), MinMax = Num(t.minBuyIn) + "/" + Num(t.maxBuyIn),
                    Maxplayers = t.maxPlayers, AvlPlayers = seated, TotalPlayers = seated + "/" + t.maxPlayers,
                    WaitingPlrs = flags.waiting, IsPassword = !string.IsNullOrEmpty(t.password), Password = t.password ?? "",
                    IsBadBeatJackpot = flags.badBeat, IsAnonymous = flags.anonymous, IsRITTable = flags.runItTwice,
                    IsFast = flags.fast, IsTourbo = flags.turbo
                };
            }));
        }

        object TourneyRow(Tournament t, string email) => new
        {
            TourID = t.tourId, TourName = t.tourName, GameType = t.gameType, Status = t.status, StartAndTime = t.startTime,
            IsSTT = t.sitAndGo, IsLateReg = t.lateReg, IsTourbo = t.turbo, IsFast = t.fast, IsReEntry = t.reEntry,
            IsDoubleUp = t.doubleUp, IsBounty = !string.IsNullOrEmpty(t.bountyType), IsPassword = false,
            ReBuys = t.reBuys, AddOns = t.addOns, WinningAmt = Num(t.prize), BuyInPts = Num(t.buyIn), LevelTime = t.levelTime,
            Players = t.registered.Count.ToString(), IsRegistered = t.registered.Any(e => e.email == email)
        };

        [Http("api/GetTournaments")]
        string GetTournaments(HttpListenerRequest r, string body)
        {
            string email = Field(body, "Email");
            return JsonConvert.SerializeObject(Data.tournaments.Select(t => TourneyRow(t, email)));
        }

        [Http("api/GetTournamentDetails")]
        string GetTournamentDetails(HttpListenerRequest r, string body)
        {
            string email = Field(body, "Email");
            var t = FindTourney(Field(body, "TourID"));
            if (t == null) return "{}";
            var ranked = t.tables.SelectMany(tb => tb.chips.Select(c => new { table = tb.tableId, email = c.Key, chips = c.Value }))
                .OrderByDescending(p => p.chips).ToList();
            var players = t.registered.Select(e => ranked.Find(p => p.email == e.email) ?? new { table = "", email = e.email, chips = 0d })
                .OrderByDescending(p => p.chips).Select((p, i) => new
                {
                    Players = Name(p.email), Chips = Num(p.chips), Sr = i + 1, ShowTableId = p.table, ProfileImageURL = "",
                    TicketPayout = i == 0 && t.status == "Running" ? Num(t.prize) : "0", IsBounty = !string.IsNullOrEmpty(t.bountyType),
                    Bounty = Num(t.bountyPlayer)
                });
            var tables = t.tables.Select(tb => new
            {
                TableID = tb.tableId, IsPlayerSeated = tb.chips.ContainsKey(email), Cnt = tb.chips.Count,
                TTChips = Num(tb.chips.Values.Sum()), CurrentLevel = tb.level
            });
            return JsonConvert.SerializeObject(new { Tourney = TourneyRow(t, email), Tables = tables, Players = players });
        }

        [Http("api/GetTournamentRegStatus")]
        string GetTournamentRegStatus(HttpListenerRequest r, string body)
        {
            string email = Field(body, "Email");
            var t = FindTourney(Field(body, "TourID"));
            if (t == null) return "{}";
            Data.playerTickets.TryGetValue(email, out var tickets);
            return JsonConvert.SerializeObject(new
            {
                TourID = t.tourId, TourName = t.tourName, IsRegistered = t.registered.Any(e => e.email == email),
                BountyType = t.bountyType ?? "", BountyFee = Num(t.bountyFee), BountyPool = Num(t.bountyPool), BountyDesc = t.bountyDesc ?? "",
                BountyPlayer = Num(t.bountyPlayer), BuyIn = Num(t.buyIn), TourneyChips = Num(t.tourneyChipsFee), VipPoints = Num(t.vipPointsFee),
                Tickets = (tickets ?? new List<string>()).Where(k => k == t.ticket).ToList()
            });
        }

        object ActiveRow(CashTable t) => new
        {
            IsTable = true, tableid = t.tableId, Tournamentid = "", TableName = t.tableName, Blinds = Num(t.smallBlind) + "/" + Num(t.bigBlind),
            TotalPlayers = t.seated.Count(s => s != "") + "/" + t.maxPlayers, GameType = t.gameType
        };

        object ActiveRow(Tournament t, TourneyTable tb) => new
        {
            IsTable = false, tableid = tb.tableId, Tournamentid = t.tourId, TournamentName = t.tourName, LevelTime = t.levelTime,
            StartTime = t.startTime, GameType = t.gameType
        };

        [Http("api/GetActiveTables")]
        string GetActiveTables(HttpListenerRequest r, string body)
        {
            string email = Field(body, "Email");
            var rows = Data.tables.Where(t => t.seated.Contains(email)).Select(ActiveRow).ToList();
            foreach (var t in Data.tournaments.Where(t => t.status == "Running"))
                rows.AddRange(t.tables.Where(tb => tb.chips.ContainsKey(email)).Select(tb => ActiveRow(t, tb)));
            return JsonConvert.SerializeObject(new { MaxTables = Data.openTableLimit, Tables = rows });
        }

        [Http("api/GetRunningTourneyData")]
        string GetRunningTourneyData(HttpListenerRequest r, string body)
        {
            string email = Field(body, "Email");
            var t = FindTourney(Field(body, "TournamentId"));
            var table = t?.status == "Running" ? t.tables.Find(tb => tb.chips.ContainsKey(email)) : null;
            return table == null ? "{}" : JsonConvert.SerializeObject(ActiveRow(t, table));
        }

        /// <summary>REGISTERPLAYER tourId mode [ticket]: mode CASH, TCHIPS, VIP or TICKET; the fee is taken from that balance.</summary>
        [Command("REGISTERPLAYER")]
        string RegisterPlayer(Session s, string[] f)
        {
            var p = s.Player;
            if (p == null || f.Length < 3) return null;
            var t = FindTourney(f[1]);
            string Fail(string message) => "REGISTERPLAYER\tFAIL\t" + f[1] + "\t" + message;
            if (t == null) return Fail("No such tournament.");
            if (t.registered.Any(e => e.email == p.email)) return Fail("You are already registered.");
            if (t.status != "Registering" && !(t.status == "Running" && t.lateReg)) return Fail("Registration is closed.");
            var entry = new TourneyEntry { email = p.email, paidWith = f[2] };
            switch (f[2])
            {
                case "CASH":
                    if (p.chips < t.buyIn) return Fail("Not enough chips.");
                    p.chips -= entry.amount = t.buyIn;
                    break;
                case "TCHIPS":
                    if (t.tourneyChipsFee <= 0) return Fail("This tournament takes no tournament chips.");
                    if (p.tourneyChips < t.tourneyChipsFee) return Fail("Not enough tournament chips.");
                    p.tourneyChips -= entry.amount = t.tourneyChipsFee;
                    break;
                case "VIP":
                    if (t.vipPointsFee <= 0) return Fail("This tournament takes no VIP points.");
                    if (p.vipChips < t.vipPointsFee) return Fail("Not enough VIP points.");
                    p.vipChips -= entry.amount = t.vipPointsFee;
                    break;
                case "TICKET":
                    string ticket = f.Length > 3 ? f[3] : "";
                    Data.playerTickets.TryGetValue(p.email, out var tickets);
                    if (string.IsNullOrEmpty(t.ticket) || ticket != t.ticket || tickets == null || !tickets.Remove(ticket))
                        return Fail("You have no ticket for this tournament.");
                    entry.ticket = ticket;
                    break;
                default:
                    return Fail("Unknown payment.");
            }
            t.registered.Add(entry);
            if (t.status == "Running" && t.tables.Count > 0)
                t.tables[0].chips[p.email] = t.startChips;
            return "REGISTERPLAYER\tOK\t" + t.tourId;
        }

        /// <summary>UNREGISTERPLAYER tourId M: withdraws the player before the start and gives the fee back as it was paid.</summary>
        [Command("UNREGISTERPLAYER")]
        string UnregisterPlayer(Session s, string[] f)
        {
            var p = s.Player;
            if (p == null || f.Length < 2) return null;
            var t = FindTourney(f[1]);
            var entry = t?.registered.Find(e => e.email == p.email);
            if (entry == null) return "UNREGISTERPLAYER\tFAIL\t" + f[1] + "\tYou are not registered.";
            if (t.status != "Registering") return "UNREGISTERPLAYER\tFAIL\t" + f[1] + "\tThe tournament has started.";
            t.registered.Remove(entry);
            switch (entry.paidWith)
            {
                case "CASH": p.chips += entry.amount; break;
                case "TCHIPS": p.tourneyChips += entry.amount; break;
                case "VIP": p.vipChips += entry.amount; break;
                case "TICKET":
                    if (!Data.playerTickets.ContainsKey(p.email)) Data.playerTickets[p.email] = new List<string>();
                    Data.playerTickets[p.email].Add(entry.ticket);
                    break;
            }
            return "UNREGISTERPLAYER\tOK\t" + t.tourId;
        }
    }
}
