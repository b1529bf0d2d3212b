namespace MisaZa.Models
{
    /// <summary>
    /// The platform service that ends the app.
    /// </summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
