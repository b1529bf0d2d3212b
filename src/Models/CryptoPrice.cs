namespace MisaZa.Models
{
    /// <summary>
    /// The price of one ETH.
    /// </summary>
    public class CryptoPrice
    {
        public double USDT { get; set; }
    }
}
