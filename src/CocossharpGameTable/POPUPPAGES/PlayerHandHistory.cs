namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
	public partial class PlayerHandHistory : global::Rg.Plugins.Popup.Pages.PopupPage, global::System.IDisposable
	{
	}
}
