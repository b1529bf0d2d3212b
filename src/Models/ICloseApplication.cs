namespace MisaZa.Models
{
    /// <summary>
    /// The platform's service that ends the app.
    /// </summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
