namespace MisaZa.Models
{
    /// <summary>A point on the table where a seat's bet chips rest.</summary>
    public class PlayerChipCoOrdinates
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
