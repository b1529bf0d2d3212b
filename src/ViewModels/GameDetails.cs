namespace MisaZa.ViewModels
{
    /// <summary>
    /// A game type that hands can be filtered by (0 = all).
    /// </summary>
    public class GameDetails
    {
        public int GameId { get; set; }
        public string GameName { get; set; }
    }
}
