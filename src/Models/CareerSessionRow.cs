using System;

namespace MisaZa.Models
{
    /// <summary>
    /// One session of the user's career, as the server sends it.
    /// </summary>
    public class CareerSessionRow
    {
        public DateTime StartDate { get; set; }
        public string Sessionid { get; set; }
        public int HandsCount { get; set; }
        public double Balance { get; set; }
    }
}
