namespace MisaZa.Views.Menu
{
    /// <summary>Raised with the career menu's chosen key.</summary>
    public delegate void CareerMenuDelegate(string key);

    /// <summary>Raised with a picked colour ("#RRGGBB").</summary>
    public delegate void DealerColorCommandDelegate(string color);

    public delegate void WinningTextColorCommandDelegate(string color);

    /// <summary>Raised with "Small", "Medium" or "Large".</summary>
    public delegate void FontSizeCommandDelegate(string size);
}
