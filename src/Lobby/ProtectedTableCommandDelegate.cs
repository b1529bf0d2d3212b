namespace MisaZa.Views.Lobby
{
    /// <summary>
    /// Tells whether the password of a protected table was given right (true) or the popup was closed (false).
    /// </summary>
    public delegate void ProtectedTableCommandDelegate(bool IsValid);
}
