namespace MisaZa.Views.Cashier
{
    /// <summary>Raised when the chosen bank's account is known, so its field need not be typed.</summary>
    public delegate void DisableAcctNumFieldWithDrawDelegate();
}
