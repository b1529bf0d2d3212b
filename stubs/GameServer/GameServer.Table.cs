// Stand-in of the game's server: the game tables. It seats the player (and the house players of the data file, who
// check or call; at a cash table one more sits down before each hand while it has a free seat), deals hold'em hands,
// prompts the player with the legal actions and the bet range, applies each action, ends the betting rounds, pays the
// pots and, at a tournament table, offers rebuy, add-on and an ICM deal and tells the result.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        CashTable FindTable(string id) =>
            Data.tables.Find(t => t.tableId == id) ?? Data.tournaments.SelectMany(t => t.tables).FirstOrDefault(t => t.tableId == id);

        bool IsHouse(string email) => Data.housePlayers.Contains(email);

        /// <summary>Sends a line to the signed-in players seated at the table.</summary>
        void TableSend(CashTable t, string line)
        {
            if (!line.StartsWith("SEATS")) t.hand?.lines.Add(line);
            lock (sessions)
                foreach (var s in sessions)
                    if (s.Player != null && t.seated.Contains(s.Player.email)) s.Send(line);
        }

        Session SessionOf(string email)
        {
            lock (sessions) return sessions.Find(s => s.Player?.email == email);
        }

        [Command("JOINTABLE")]
        string JoinTable(Session s, string[] f)
        {
            if (s.Player == null || f.Length < 2) return null;
            var t = Data.tables.Find(x => x.tableId == f[1]);
            if (t == null) return "JOINTABLE\tFAIL\t" + f[1] + "\tNo such table.";
            int seat = t.seated.IndexOf(s.Player.email);
            if (seat < 0)
            {
                if (!string.IsNullOrEmpty(t.password) && (f.Length < 3 || f[2] != t.password))
                    return "JOINTABLE\tFAIL\t" + t.tableId + "\tWrong password.";
                seat = t.seated.IndexOf("");
                if (seat < 0) return "JOINTABLE\tFAIL\t" + t.tableId + "\tThe table is full.";
                double buyIn = Math.Min(t.maxBuyIn, s.Player.chips);
                if (buyIn < t.minBuyIn) return "JOINTABLE\tFAIL\t" + t.tableId + "\tNot enough chips.";
                s.Player.chips -= buyIn;
                Sit(t, seat, s.Player.email, buyIn);
            }
            // The table page opens on this answer and asks for the table (WATCHTABLE), which deals the first hand.
            s.Send("JOINTABLE\tOK\t" + t.tableId + "\t" + (seat + 1));
            s.Send(TableInfo(t));
            s.Send(CreditLine(s.Player));
            return null;
        }

        void Sit(CashTable t, int seat, string email, double chips)
        {
            if (t.stacks == null) t.stacks = new double[t.seated.Count];
            t.seated[seat] = email;
            t.stacks[seat] = chips;
        }

        [Command("TABLEACTION")]
        string TableAction(Session s, string[] f)
        {
            if (s.Player == null || f.Length < 3) return null;
            var t = FindTable(f[1]);
            var h = t?.hand;
            if (h == null || h.toAct < 0 || t.seated[h.toAct] != s.Player.email) return null;
            double amount = f.Length > 3 ? double.Parse(f[3], CultureInfo.InvariantCulture) : 0;
            string refused = Apply(t, h.toAct, f[2], amount);
            if (refused != null)
            {
                s.Send("TABLEACTION\tFAIL\t" + t.tableId + "\t" + refused);
                Prompt(t);
                return null;
            }
            PlayHands(t);
            return null;
        }

        [Command("EXITTABLE")]
        string LeaveTable(Session s, string[] f)
        {
            var t = s.Player == null || f.Length < 2 ? null : FindTable(f[1]);
            int seat = t == null ? -1 : t.seated.IndexOf(s.Player.email);
            if (seat < 0) return null;
            if (t.hand != null && t.hand.inHand[seat]) Apply(t, seat, "FOLD", 0);
            if (t is TourneyTable tourney) tourney.chips[s.Player.email] = t.stacks[seat];
            else s.Player.chips += t.stacks[seat];
            t.stacks[seat] = 0;
            t.seated[seat] = "";
            if (!t.seated.Any(e => e != "" && !IsHouse(e)))
            {
                for (int i = 0; i < t.seated.Count; i++) t.seated[i] = "";
                t.hand = null;
            }
            else PlayHands(t);
            s.Send(CreditLine(s.Player));
            return "EXITTABLE\tOK\t" + f[1];
        }

        void SendSeats(CashTable t) => TableSend(t, Seats(t));

        string Seats(CashTable t)
        {
            var seats = new List<string>();
            for (int i = 0; i < t.seated.Count; i++)
                if (t.seated[i] != "") seats.Add((i + 1) + ":" + t.seated[i] + ":" + Num(t.stacks[i]) + ":" + (Data.FindByEmail(t.seated[i])?.userId ?? t.seated[i]));
            return "SEATS\t" + t.tableId + "\t" + string.Join(",", seats);
        }

        string TableInfo(CashTable t)
        {
            var tourney = (t as TourneyTable)?.tourney;
            return string.Join("\t", "TABLEINFO", t.tableId, t.tableName, Num(t.smallBlind), Num(t.bigBlind), t.stakeType,
                tourney != null ? "1" : "0", Data.sponsorLogo ?? "", BaseUrl + "/" + Data.sponsorPage, tourney?.tourName ?? "",
                t.gameType, Num(t.minBuyIn), Num(t.maxBuyIn), Num(t.rake), Num(t.rakeCap), tourney?.tourId ?? "", t.gameId.ToString());
        }

        /// <summary>WATCHTABLE, tableId: the table as it stands, for a page that opens it, then the hands for a seated player.
        /// A player who holds chips at a tournament's table sits down there with them, with every house player.</summary>
        [Command("WATCHTABLE")]
        string WatchTable(Session s, string[] f)
        {
            if (s.Player == null || f.Length < 2) return null;
            var t = FindTable(f[1]);
            if (t == null) return null;
            int seat = t.seated.IndexOf(s.Player.email);
            var tourney = t as TourneyTable;
            if (seat < 0 && tourney != null && tourney.chips.TryGetValue(s.Player.email, out double chips) && t.seated.Contains(""))
            {
                Sit(t, seat = t.seated.IndexOf(""), s.Player.email, chips);
                foreach (var house in Data.housePlayers.Where(e => !t.seated.Contains(e) && t.seated.Contains("")))
                    Sit(t, t.seated.IndexOf(""), house, tourney.tourney.startChips);
                if (tourney.tourney.reBuys > 0) OfferRebuy(tourney, s.Player);
            }
            if (seat >= 0) s.Send("JOINTABLE\tOK\t" + t.tableId + "\t" + (seat + 1));
            s.Send(TableInfo(t));
            if (t.stacks != null) s.Send(Seats(t));
            if (seat >= 0 && t.hand == null && !t.nextHandScheduled) PlayHands(t);
            else if (seat >= 0 && t.hand?.toAct >= 0 && t.hand.hole[seat] != null)
            {
                // The hand he was dealt in, as it stands: what the table was sent, his cards and his turn.
                t.hand.lines.ForEach(s.Send);
                s.Send(HoleCards(t, seat));
                if (t.hand.toAct == seat) Prompt(t);
            }
            return null;
        }

        /// <summary>Plays until a signed-in player must act, or no hand can be dealt.</summary>
        void PlayHands(CashTable t)
        {
            while (true)
            {
                var h = t.hand;
                if (h != null && h.toAct < 0)
                {
                    // The next hand is dealt once the table has collected the last chips into the pot (the app clears
                    // the seats' chips 1.6 s after ROUNDEND), so its blinds stay on the screen.
                    t.hand = null;
                    if (!t.nextHandScheduled)
                    {
                        t.nextHandScheduled = true;
                        _ = System.Threading.Tasks.Task.Delay(2500).ContinueWith(_ => { lock (Data) { t.nextHandScheduled = false; if (t.hand == null) PlayHands(t); } });
                    }
                    return;
                }
                if (h == null)
                {
                    if (!(t is TourneyTable)) SeatHouse(t);
                    var playing = Enumerable.Range(0, t.seated.Count).Where(i => t.seated[i] != "" && t.stacks[i] > 0).ToList();
                    if (playing.Count < 2 || !playing.Any(i => !IsHouse(t.seated[i])) || (t as TourneyTable)?.finished == true)
                    {
                        t.hand = null;
                        return;
                    }
                    StartHand(t, playing);
                    continue;
                }
                if (!IsHouse(t.seated[h.toAct]))
                {
                    Prompt(t);
                    return;
                }
                Apply(t, h.toAct, h.currentBet > h.bet[h.toAct] ? "CALL" : "CHECK", 0);
            }
        }

        /// <summary>Before a hand at a cash table with a player, one more house player takes a free seat: the first brings the
        /// table's maximum buy-in, the others its minimum.</summary>
        void SeatHouse(CashTable t)
        {
            string house = Data.housePlayers.Find(e => !t.seated.Contains(e));
            if (house != null && t.seated.Contains("") && t.seated.Any(e => e != "" && !IsHouse(e)))
                Sit(t, t.seated.IndexOf(""), house, t.seated.Any(IsHouse) ? t.minBuyIn : t.maxBuyIn);
        }

        void StartHand(CashTable t, List<int> playing)
        {
            int n = t.seated.Count;
            var h = t.hand = new TableHand
            {
                hole = new int[n][], inHand = new bool[n], acted = new bool[n], bet = new double[n], committed = new double[n]
            };
            t.handCount++;
            var random = new Random(Data.deckSeed + t.handCount);
            h.deck = Enumerable.Range(0, 52).OrderBy(c => random.Next()).ToList();
            foreach (int i in playing)
            {
                h.inHand[i] = true;
                h.hole[i] = new[] { Deal(h), Deal(h) };
            }
            t.dealer = NextSeat(t, t.dealer, i => h.inHand[i]);
            int sb = playing.Count == 2 ? t.dealer : NextSeat(t, t.dealer, i => h.inHand[i]);
            int bb = NextSeat(t, sb, i => h.inHand[i]);
            SendSeats(t);
            TableSend(t, "HANDSTART\t" + t.tableId + "\t" + t.handCount + "\t" + (t.dealer + 1));
            foreach (int i in playing)
            {
                SessionOf(t.seated[i])?.Send(HoleCards(t, i));
            }
            h.record = NewHandRecord(t, playing, sb, bb);
            PutIn(t, sb, Math.Min(t.smallBlind, t.stacks[sb]), "SB");
            PutIn(t, bb, Math.Min(t.bigBlind, t.stacks[bb]), "BB");
            h.currentBet = t.bigBlind;
            h.lastRaise = t.bigBlind;
            h.toAct = NextToAct(t, bb);
            if (h.toAct < 0) EndRound(t);
        }

        static string HoleCards(CashTable t, int seat) =>
            "HOLECARDS\t" + t.tableId + "\t" + CardText(t.hand.hole[seat][0]) + " " + CardText(t.hand.hole[seat][1]);

        static int Deal(TableHand h)
        {
            int card = h.deck[0];
            h.deck.RemoveAt(0);
            return card;
        }

        static int NextSeat(CashTable t, int from, Func<int, bool> ok)
        {
            for (int k = 1; k <= t.seated.Count; k++)
            {
                int i = ((from < 0 ? -1 : from) + k) % t.seated.Count;
                if (ok(i)) return i;
            }
            return -1;
        }

        /// <summary>The next seat after 'from' that still has to act in this round, or -1.</summary>
        int NextToAct(CashTable t, int from)
        {
            var h = t.hand;
            int canAct = Enumerable.Range(0, t.seated.Count).Count(i => h.inHand[i] && t.stacks[i] > 0);
            return NextSeat(t, from, i => h.inHand[i] && t.stacks[i] > 0 && (!h.acted[i] || h.bet[i] < h.currentBet)
                && !(canAct == 1 && h.bet[i] >= h.currentBet));
        }

        void PutIn(CashTable t, int seat, double amount, string action)
        {
            var h = t.hand;
            t.stacks[seat] -= amount;
            h.bet[seat] += amount;
            h.committed[seat] += amount;
            Record(t, seat, action, amount);
            TableSend(t, string.Join("\t", "ACTION", t.tableId, (seat + 1).ToString(), action, Num(h.bet[seat]), Num(t.stacks[seat])));
        }

        double Pot(TableHand h) => h.committed.Sum();

        /// <summary>The bet range of the seat to act: raise-to amounts from the minimum raise to all in (or the pot limit).</summary>
        void Range(CashTable t, int seat, out double toCall, out double min, out double max)
        {
            var h = t.hand;
            toCall = Math.Min(h.currentBet - h.bet[seat], t.stacks[seat]);
            double allIn = h.bet[seat] + t.stacks[seat];
            max = allIn;
            if (t.stakeType == "PL") max = Math.Min(allIn, h.currentBet + Pot(h) + (h.currentBet - h.bet[seat]));
            min = Math.Min(h.currentBet == 0 ? t.bigBlind : h.currentBet + h.lastRaise, allIn);
        }

        void Prompt(CashTable t)
        {
            var h = t.hand;
            int seat = h.toAct;
            Range(t, seat, out double toCall, out double min, out double max);
            string type, values;
            if (toCall <= 0)
            {
                type = h.currentBet == 0 ? "F,K,B" : "F,K,R";
                values = Num(min) + "," + Num(max);
            }
            else if (h.bet[seat] + t.stacks[seat] > h.currentBet)
            {
                type = "F,L,R";
                values = Num(toCall) + "," + Num(min) + "," + Num(max);
            }
            else
            {
                type = "F,L";
                values = Num(toCall);
            }
            SessionOf(t.seated[seat])?.Send(string.Join("\t", "TURN", t.tableId, (seat + 1).ToString(), type, values, Num(Math.Max(toCall, 0)),
                Num(Pot(h)), h.street == 0 ? "1" : "0", Num(t.bigBlind), t.stakeType, Num(t.stacks[seat])));
        }

        /// <summary>Applies one action of the seat to act; returns why it is refused, or null.</summary>
        string Apply(CashTable t, int seat, string action, double amount)
        {
            var h = t.hand;
            Range(t, seat, out double toCall, out double min, out double max);
            switch (action)
            {
                case "FOLD":
                    h.inHand[seat] = false;
                    TableSend(t, string.Join("\t", "ACTION", t.tableId, (seat + 1).ToString(), "FOLD", Num(h.bet[seat]), Num(t.stacks[seat])));
                    break;
                case "CHECK":
                    if (toCall > 0) return "You cannot check.";
                    TableSend(t, string.Join("\t", "ACTION", t.tableId, (seat + 1).ToString(), "CHECK", Num(h.bet[seat]), Num(t.stacks[seat])));
                    break;
                case "CALL":
                    if (toCall <= 0) return "There is nothing to call.";
                    PutIn(t, seat, toCall, "CALL");
                    break;
                case "BET":
                case "RAISE":
                    if (h.bet[seat] + t.stacks[seat] <= h.currentBet) return "You cannot raise.";
                    if (amount < min || amount > max) return "The amount must be from " + Num(min) + " to " + Num(max) + ".";
                    if (amount - h.currentBet >= h.lastRaise) h.lastRaise = amount - h.currentBet;
                    h.currentBet = Math.Max(h.currentBet, amount);
                    PutIn(t, seat, amount - h.bet[seat], action);
                    break;
                default:
                    return "Unknown action.";
            }
            if (action == "FOLD" || action == "CHECK") Record(t, seat, action, 0);
            h.acted[seat] = true;
            if (Enumerable.Range(0, t.seated.Count).Count(i => h.inHand[i]) == 1)
            {
                EndRound(t);
                return null;
            }
            if (seat != h.toAct) return null;
            h.toAct = NextToAct(t, seat);
            if (h.toAct < 0) EndRound(t);
            return null;
        }

        /// <summary>The main pot and the side pots, each with the seats that can win it.</summary>
        List<KeyValuePair<double, List<int>>> Pots(CashTable t)
        {
            var h = t.hand;
            var pots = new List<KeyValuePair<double, List<int>>>();
            var levels = Enumerable.Range(0, t.seated.Count).Where(i => h.inHand[i]).Select(i => h.committed[i]).Distinct().OrderBy(v => v).ToList();
            double previous = 0;
            foreach (double level in levels)
            {
                double amount = h.committed.Sum(c => Math.Min(c, level) - Math.Min(c, previous));
                var eligible = Enumerable.Range(0, t.seated.Count).Where(i => h.inHand[i] && h.committed[i] >= level).ToList();
                if (amount > 0) pots.Add(new KeyValuePair<double, List<int>>(amount, eligible));
                previous = level;
            }
            return pots;
        }

        void EndRound(CashTable t)
        {
            var h = t.hand;
            // A bet that no one called goes back to its player.
            int top = Enumerable.Range(0, t.seated.Count).OrderByDescending(i => h.bet[i]).First();
            double called = Enumerable.Range(0, t.seated.Count).Where(i => i != top).Select(i => h.bet[i]).DefaultIfEmpty(0).Max();
            if (h.bet[top] > called)
            {
                double back = h.bet[top] - called;
                h.bet[top] -= back;
                h.committed[top] -= back;
                t.stacks[top] += back;
                Record(t, top, "RETURN", -back);
            }
            var pots = Pots(t);
            TableSend(t, "ROUNDEND\t" + t.tableId + "\t" + string.Join(",", pots.Select(p => Num(p.Key))));
            int live = Enumerable.Range(0, t.seated.Count).Count(i => h.inHand[i]);
            int withChips = Enumerable.Range(0, t.seated.Count).Count(i => h.inHand[i] && t.stacks[i] > 0);
            for (int i = 0; i < h.bet.Length; i++) { h.bet[i] = 0; h.acted[i] = false; }
            h.currentBet = 0;
            h.lastRaise = t.bigBlind;
            if (live > 1 && h.street < 3)
            {
                h.street++;
                for (int k = h.street == 1 ? 3 : 1; k > 0; k--) h.board.Add(Deal(h));
                TableSend(t, "BOARD\t" + t.tableId + "\t" + string.Join(" ", h.board.Select(CardText)));
                h.toAct = withChips > 1 ? NextToAct(t, t.dealer) : -1;
                if (h.toAct < 0) EndRound(t);
                return;
            }
            EndHand(t, pots);
        }

        void EndHand(CashTable t, List<KeyValuePair<double, List<int>>> pots)
        {
            var h = t.hand;
            h.toAct = -1;
            // A showdown when more than one player is left; otherwise the last one wins on the street where the others folded.
            bool showdown = h.inHand.Count(i => i) > 1;
            foreach (var pot in pots)
            {
                long best = pot.Value.Max(i => showdown ? Best(h.hole[i], h.board) : 0);
                var winners = pot.Value.Where(i => (showdown ? Best(h.hole[i], h.board) : 0) == best).ToList();
                foreach (int w in winners) t.stacks[w] += pot.Key / winners.Count;
                foreach (int w in winners) Record(t, w, "WIN", pot.Key / winners.Count, showdown ? 4 : h.street);
                TableSend(t, string.Join("\t", "HANDEND", t.tableId, string.Join(",", winners.Select(w => (w + 1).ToString())), Num(pot.Key),
                    string.Join(",", winners.Select(w => t.seated[w])), showdown ? CategoryName(best) : ""));
            }
            h.record.board = string.Join(",", h.board.Select(c => CardText(c).ToUpperInvariant()));
            h.record.strength = showdown && pots.Count > 0 ? CategoryName(pots[0].Value.Max(i => Best(h.hole[i], h.board))) : "";
            Data.hands.Add(h.record);
            SendSeats(t);
            if (t is TourneyTable tourney) AfterTourneyHand(tourney);
        }

        // ---- hand ranking: cards 0..51, rank = card % 13 (0 is a two, 12 an ace), suit = card / 13 ----

        static string CardText(int card) => "23456789TJQKA"[card % 13].ToString() + "cdhs"[card / 13];

        static readonly string[] categories = { "High Card", "One Pair", "Two Pair", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush" };

        static string CategoryName(long score) => categories[score >> 20];

        static long Best(int[] hole, List<int> board)
        {
            var cards = hole.Concat(board).ToArray();
            long best = 0;
            for (int a = 0; a < 7; a++)
                for (int b = a + 1; b < 7; b++)
                    best = Math.Max(best, Score(cards.Where((c, i) => i != a && i != b).ToArray()));
            return best;
        }

        /// <summary>A five-card hand's score: the category, then the ranks that break ties.</summary>
        static long Score(int[] five)
        {
            var groups = five.GroupBy(c => c % 13).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            var ranks = groups.Select(g => g.Key).ToList();
            bool flush = five.All(c => c / 13 == five[0] / 13);
            var distinct = five.Select(c => c % 13).Distinct().OrderByDescending(r => r).ToList();
            int straightHigh = -1;
            if (distinct.Count == 5 && distinct[0] - distinct[4] == 4) straightHigh = distinct[0];
            if (distinct.SequenceEqual(new[] { 12, 3, 2, 1, 0 })) straightHigh = 3;
            int category;
            if (straightHigh >= 0 && flush) category = 8;
            else if (groups[0].Count() == 4) category = 7;
            else if (groups[0].Count() == 3 && groups[1].Count() == 2) category = 6;
            else if (flush) category = 5;
            else if (straightHigh >= 0) category = 4;
            else if (groups[0].Count() == 3) category = 3;
            else if (groups[0].Count() == 2 && groups[1].Count() == 2) category = 2;
            else if (groups[0].Count() == 2) category = 1;
            else category = 0;
            if (straightHigh >= 0) ranks = new List<int> { straightHigh };
            long score = category;
            for (int i = 0; i < 5; i++) score = score * 16 + (i < ranks.Count ? ranks[i] + 1 : 0);
            return score;
        }
        // ---- tournament tables ----

        void OfferRebuy(TourneyTable t, Player p)
        {
            t.rebuys.TryGetValue(p.email, out int used);
            bool twice = used + 2 <= t.tourney.reBuys && p.chips >= 2 * t.tourney.rebuyCost;
            SessionOf(p.email)?.Send(string.Join("\t", "TOURNEYOFFER", t.tableId, "Rebuy", t.tourney.offerSeconds.ToString(), twice ? "1" : "0",
                used >= t.tourney.reBuys ? "1" : "0", Num(p.chips), Num(t.tourney.rebuyCost), Num(t.tourney.rebuyChips), used.ToString(), "", ""));
        }

        void AfterTourneyHand(TourneyTable t)
        {
            var humans = Enumerable.Range(0, t.seated.Count).Where(i => t.seated[i] != "" && !IsHouse(t.seated[i])).ToList();
            int left = t.stacks.Count(v => v > 0);
            foreach (int i in humans)
            {
                var p = Data.FindByEmail(t.seated[i]);
                if (t.stacks[i] <= 0) Finish(t, p, left + 1, i);
                else if (left == 1) Finish(t, p, 1, i);
                else if (t.handCount == 1 && t.tourney.addOns > 0)
                    SessionOf(p.email)?.Send(string.Join("\t", "TOURNEYOFFER", t.tableId, "Add on", t.tourney.offerSeconds.ToString(), "0", "0",
                        Num(p.chips), "", "", "", Num(t.tourney.addOnChips), Num(t.tourney.addOnCost)));
                else if (t.handCount == 2 && t.tourney.dealSeconds > 0) OfferDeal(t);
            }
        }

        /// <summary>The deal: the remaining players by chips, each paid the prize pool's share of their chips.</summary>
        void OfferDeal(TourneyTable t)
        {
            var order = Enumerable.Range(0, t.seated.Count).Where(i => t.stacks[i] > 0).OrderByDescending(i => t.stacks[i]).ToList();
            double chips = order.Sum(i => t.stacks[i]);
            double pool = t.tourney.prize;
            t.deal = order.Select((seat, k) => (k + 1) + "]" + t.seated[seat] + "-" + Num(Math.Floor(pool * t.stacks[seat] / chips))).ToList();
            TableSend(t, string.Join("\t", "ICMDEAL", t.tableId, string.Join("|", t.deal), t.tourney.dealSeconds.ToString(), "0"));
        }

        void Finish(TourneyTable t, Player p, int rank, int seat)
        {
            var payouts = t.tourney.payouts;
            double won = rank >= 1 && rank <= payouts.Count ? t.tourney.prize * payouts[rank - 1] / 100 : 0;
            if (t.deal != null)
            {
                var mine = t.deal.Find(d => d.Split(']')[1].StartsWith(p.email + "-"));
                rank = int.Parse(mine.Split(']')[0]);
                won = double.Parse(mine.Substring(mine.LastIndexOf('-') + 1), CultureInfo.InvariantCulture);
            }
            p.chips += won;
            t.seated[seat] = "";
            t.chips.Remove(p.email);
            var s = SessionOf(p.email);
            s?.Send(string.Join("\t", "TOURNEYRESULT", t.tableId, t.tourney.tourName, Num(won), Ordinal(rank)));
            s?.Send(CreditLine(p));
            if (!t.seated.Any(e => e != "" && !IsHouse(e))) t.finished = true;
        }

        static string Ordinal(int n) => n + (n % 100 / 10 == 1 ? "th" : n % 10 == 1 ? "st" : n % 10 == 2 ? "nd" : n % 10 == 3 ? "rd" : "th");

        TourneyTable SeatedTourney(Session s, string[] f, out int seat)
        {
            seat = -1;
            var t = s.Player == null || f.Length < 2 ? null : FindTable(f[1]) as TourneyTable;
            if (t != null) seat = t.seated.IndexOf(s.Player.email);
            return seat < 0 ? null : t;
        }

        [Command("REBUYBREAK1")]
        string Rebuy1(Session s, string[] f) => Rebuy(s, f, 1);

        [Command("REBUYBREAK2")]
        string Rebuy2(Session s, string[] f) => Rebuy(s, f, 2);

        string Rebuy(Session s, string[] f, int times)
        {
            var t = SeatedTourney(s, f, out int seat);
            if (t == null) return null;
            t.rebuys.TryGetValue(s.Player.email, out int used);
            if (used + times > t.tourney.reBuys || s.Player.chips < times * t.tourney.rebuyCost)
                return "REBUY\tFAIL\t" + t.tableId + "\tThis rebuy is not offered.";
            t.rebuys[s.Player.email] = used + times;
            s.Player.chips -= times * t.tourney.rebuyCost;
            t.stacks[seat] += times * t.tourney.rebuyChips;
            s.Send(CreditLine(s.Player));
            SendSeats(t);
            return "REBUY\tOK\t" + t.tableId + "\t" + Num(t.stacks[seat]);
        }

        [Command("ADDON")]
        string AddOn(Session s, string[] f)
        {
            var t = SeatedTourney(s, f, out int seat);
            if (t == null) return null;
            if (t.tourney.addOnCost <= 0 || s.Player.chips < t.tourney.addOnCost) return "ADDON\tFAIL\t" + t.tableId + "\tNot enough chips for the add-on.";
            s.Player.chips -= t.tourney.addOnCost;
            t.stacks[seat] += t.tourney.addOnChips;
            s.Send(CreditLine(s.Player));
            SendSeats(t);
            return "ADDON\tOK\t" + t.tableId + "\t" + Num(t.stacks[seat]);
        }

        [Command("ICMACCEPT")]
        string IcmAccept(Session s, string[] f)
        {
            var t = SeatedTourney(s, f, out int seat);
            if (t?.deal == null) return null;
            // The house players accept every deal, so one player's yes ends the tournament on the deal.
            t.hand = null;
            var humans = Enumerable.Range(0, t.seated.Count).Where(i => t.seated[i] != "" && !IsHouse(t.seated[i])).ToList();
            foreach (int i in humans) Finish(t, Data.FindByEmail(t.seated[i]), 0, i);
            return null;
        }

        [Command("ICMDECLINED")]
        string IcmDeclined(Session s, string[] f)
        {
            var t = SeatedTourney(s, f, out int seat);
            if (t?.deal == null) return null;
            t.deal = null;
            TableSend(t, "ICMDEAL\t" + t.tableId + "\tDECLINED");
            return null;
        }
    }
}
