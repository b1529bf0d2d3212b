// Stand-in of the game's server: what the game table's popups ask for (hand details, a player's hands, a running
// tournament's info, a player's career figures), answered from the hands played and the tournaments' state, and
// the table's emoji command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        static string Cards(string cards, int count) => string.Join(",", (cards ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Take(count));

        static int BoardCount(string board) => (board ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;

        static double Pot(PlayedHand hand, int upToStage) => hand.actions.Where(a => a.stage <= upToStage && a.type != "WIN").Sum(a => a.amount);

        /// <summary>The stages of a hand as the hand history shows them: board cards or hand strength, pot, each action.</summary>
        static object HandDetails(PlayedHand hand)
        {
            if (hand == null) return new { ObjGamestatus = new object[0] };
            var rows = new List<object>();
            var committed = hand.players.ToDictionary(p => p.userId, p => 0.0);
            int lastStage = hand.actions.Count == 0 ? 0 : hand.actions.Max(a => a.stage);
            for (int stage = 0; stage <= 4; stage++)
            {
                string values = stage == 0 ? "" : stage < 4 ? Cards(hand.board, stage + 2) : hand.strength ?? "";
                bool played = stage == 0 || (stage < 4 && BoardCount(hand.board) >= stage + 2) || (stage == 4 && (hand.strength ?? "") != "") || stage <= lastStage;
                if (!played) continue;
                var actions = new List<object>();
                foreach (var a in hand.actions.Where(a => a.stage == stage))
                {
                    var seat = hand.players.FirstOrDefault(p => p.userId == a.userId);
                    if (seat == null) continue;
                    committed[seat.userId] += a.type == "WIN" ? -a.amount : a.amount;
                    actions.Add(new
                    {
                        Userid = seat.userId,
                        Nickname = seat.nickname,
                        PlayerPosition = seat.position,
                        PlayerCurrentCredit = seat.chips - committed[seat.userId],
                        ActionType = a.type,
                        ActionAmount = a.amount
                    });
                }
                rows.Add(new { GameStatus = stage.ToString(CultureInfo.InvariantCulture), ActionValues = values, ActionAmount = Pot(hand, stage), TransDate = hand.startDate, GHH = actions });
            }
            return new { ObjGamestatus = rows };
        }

        string UserIdAt(CashTable t, int seat) => Data.FindByEmail(t.seated[seat])?.userId ?? t.seated[seat];

        /// <summary>The record of a hand the dealer starts: its seats with their cards and chips before the blinds.</summary>
        PlayedHand NewHandRecord(CashTable t, List<int> playing, int sb, int bb)
        {
            int.TryParse((t as TourneyTable)?.tourney.tourId, out int tournamentId);
            var hand = new PlayedHand
            {
                handId = Data.hands.Select(h => h.handId).DefaultIfEmpty(0).Max() + 1, gameId = t.gameId, tableId = t.tableId, tournamentId = tournamentId,
                startDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), smallBlind = t.smallBlind, bigBlind = t.bigBlind
            };
            foreach (int i in playing)
                hand.players.Add(new HandSeat
                {
                    userId = UserIdAt(t, i), nickname = t.seated[i].Split('@')[0], position = i == sb ? "SB" : i == bb ? "BB" : i == t.dealer ? "D" : "",
                    cards = string.Join(",", t.hand.hole[i].Select(c => CardText(c).ToUpperInvariant())), chips = t.stacks[i]
                });
            return hand;
        }

        /// <summary>Adds an action to the record of the hand being played (stage: the street, unless given).</summary>
        void Record(CashTable t, int seat, string type, double amount, int stage = -1) =>
            t.hand.record?.actions.Add(new HandAction { stage = stage < 0 ? t.hand.street : stage, userId = UserIdAt(t, seat), type = type, amount = amount });

        [Http("api/GetHandDetailsData")]
        string GetHandDetailsData(HttpListenerRequest r, string body)
        {
            var request = JObject.Parse(body);
            var hand = Data.hands.FirstOrDefault(h => h.handId == (int)request["HandId"] && h.gameId == (int)request["GameId"] && h.tournamentId == 0);
            return JsonConvert.SerializeObject(HandDetails(hand));
        }

        [Http("api/GetTourneyHandDetailsData")]
        string GetTourneyHandDetailsData(HttpListenerRequest r, string body)
        {
            var request = JObject.Parse(body);
            var hand = Data.hands.FirstOrDefault(h => h.handId == (int)request["HandId"] && h.tournamentId != 0 && h.tournamentId == (int)request["TournamentId"]);
            return JsonConvert.SerializeObject(HandDetails(hand));
        }

        /// <summary>A player's hands, newest first: at one table (TableId, TournamentId), or by dates, game and result.</summary>
        [Http("api/GetHandListData")]
        string GetHandListData(HttpListenerRequest r, string body)
        {
            var request = JObject.Parse(body);
            string userId = (string)request["UserId"], tableId = (string)request["TableId"], result = (string)request["Result"] ?? "ALL";
            var hands = Data.hands.Where(h => h.players.Any(p => p.userId == userId));
            if (!string.IsNullOrEmpty(tableId))
                hands = hands.Where(h => h.tableId == tableId && h.tournamentId == ((int?)request["TournamentId"] ?? 0));
            else
            {
                DateTime from = DateTime.Parse((string)request["StartDate"], CultureInfo.InvariantCulture), to = DateTime.Parse((string)request["EndDate"], CultureInfo.InvariantCulture).AddDays(1);
                int gameId = (int?)request["GameId"] ?? 0;
                hands = hands.Where(h => { var d = DateTime.Parse(h.startDate, CultureInfo.InvariantCulture); return d >= from && d < to && (gameId == 0 || h.gameId == gameId); });
            }
            var list = hands.OrderByDescending(h => DateTime.Parse(h.startDate, CultureInfo.InvariantCulture)).Select(h =>
            {
                var me = h.players.First(p => p.userId == userId);
                bool won = h.actions.Any(a => a.type == "WIN" && a.userId == userId);
                return new { HandId = h.handId, GameId = h.gameId, TournamentId = h.tournamentId, TableId = h.tableId, PlayerName = me.nickname, StartDate = h.startDate, IsWon = won, MyCards = me.cards, BoardCards = h.board, TotalPot = Pot(h, 4) };
            }).Where(h => result == "ALL" || (result == "WON") == h.IsWon);
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>A running tournament's info: its game, the limit and level its tables play, its prizes, and the stacks at
        /// its tables (a seat's stack, else the chips a player holds there).</summary>
        [Http("api/GetTourneyInfoData")]
        string GetTourneyInfoData(HttpListenerRequest r, string body)
        {
            var tourney = FindTourney((string)JObject.Parse(body)["TourId"]);
            var table = tourney?.tables.FirstOrDefault();
            if (table == null) return "null";
            var stacks = tourney.tables.SelectMany(t => t.chips.Where(c => !t.seated.Contains(c.Key)).Select(c => c.Value)
                .Concat(Enumerable.Range(0, t.seated.Count).Where(i => t.seated[i] != "").Select(i => t.stacks[i]))).Where(v => v > 0).ToList();
            return JsonConvert.SerializeObject(new
            {
                Gametype = tourney.gameType,
                Limit = table.stakeType == "NL" ? "No Limit" : table.stakeType == "PL" ? "Pot Limit" : "Fixed Limit",
                MoveTime = tourney.moveTime + " sec",
                BonusTime = tourney.bonusTime + " sec",
                CurrentLevel = Num(table.smallBlind) + "/" + Num(table.bigBlind),
                NextLevel = table.level < tourney.levels.Count ? tourney.levels[table.level] : "-",
                CurrentPlacesPaid = tourney.payouts.Count.ToString(CultureInfo.InvariantCulture),
                TotalPrize = Num(tourney.prize),
                LargestStack = stacks.Count == 0 ? "0" : Num(stacks.Max()),
                AverageStack = stacks.Count == 0 ? "0" : Num(Math.Round(stacks.Average(), 2))
            });
        }

        /// <summary>A player's career: hands played, share of hands with money put in before the flop, tables and tournaments played, hands won and lost.</summary>
        [Http("api/GetProfileDataOnTable")]
        string GetProfileDataOnTable(HttpListenerRequest r, string body)
        {
            string userId = (string)JObject.Parse(body)["UserId"];
            var mine = Data.hands.Where(h => h.players.Any(p => p.userId == userId)).ToList();
            int voluntary = mine.Count(h => h.actions.Any(a => a.userId == userId && a.stage == 0 && (a.type == "CALL" || a.type == "RAISE" || a.type == "BET" || a.type == "ALLIN")));
            int won = mine.Count(h => h.actions.Any(a => a.userId == userId && a.type == "WIN"));
            return JsonConvert.SerializeObject(new
            {
                UserId = userId,
                VPIP = mine.Count == 0 ? 0 : Math.Round(100.0 * voluntary / mine.Count, 1),
                TotalHands = mine.Count,
                TotalGames = mine.Select(h => h.tournamentId != 0 ? "T" + h.tournamentId : h.tableId).Distinct().Count(),
                HandsWon = won,
                HandsLost = mine.Count - won
            });
        }

        /// <summary>EMOJI, tableId, target seat, emoji key, "ISOWNEMOJI" or "": every player at the table sees it, from the sender's seat (seats from 1, as the table numbers them).</summary>
        [Command("EMOJI")]
        string Emoji(Session session, string[] f)
        {
            if (session.Player == null || f.Length < 4) return null;
            var table = FindTable(f[1]);
            int from = table == null ? -1 : table.seated.IndexOf(session.Player.email);
            if (from < 0) return null;
            string line = string.Join("\t", "EMOJI", f[1], (from + 1).ToString(CultureInfo.InvariantCulture), f[2], f[3], f.Length > 4 ? f[4] : "");
            lock (sessions)
                foreach (var s in sessions)
                    if (s.Player != null && table.seated.Contains(s.Player.email)) s.Send(line);
            return null;
        }
    }
}
