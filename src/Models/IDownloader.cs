namespace MisaZa.Models
{
    /// <summary>
    /// The platform service that downloads a file.
    /// </summary>
    public interface IDownloader
    {
    }
}
