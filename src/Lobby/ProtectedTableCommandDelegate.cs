namespace MisaZa.Views.Lobby
{
    /// <summary>
    /// Tells whether a password for a protected table was given (true, with the password typed, for the server to check)
    /// or the popup was closed (false).
    /// </summary>
    public delegate void ProtectedTableCommandDelegate(bool IsValid, string Password);
}
