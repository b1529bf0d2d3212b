// The profile area's state: each player's feedback records and career sessions.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    public class Feedback
    {
        public string email;
        public string type;
        public string message;
    }

    /// <summary>One session a player played: gameType is the career menu's key ("CashGameTexas", "GlobalSNG", ...).</summary>
    public class CareerSession
    {
        public string email;
        public string gameType;
        public DateTime startDate;
        public string sessionId;
        public int hands;
        public double balance;
    }

    public partial class GameData
    {
        public List<Feedback> feedbacks = new List<Feedback>();
        public List<CareerSession> careerSessions = new List<CareerSession>();
    }
}
