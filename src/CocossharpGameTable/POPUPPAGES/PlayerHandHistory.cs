namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
	public partial class PlayerHandHistory : global::Rg.Plugins.Popup.Pages.PopupPage, global::System.IDisposable
	{
		private global::MisaZa.Views.ActionButton.SubmitImage OnClickHandHistoryImage;
		private global::MisaZa.Views.ActionButton.SubmitImage OnClickReturnImage;
		private global::Xamarin.Forms.Grid LastHandDetails;
		private global::Xamarin.Forms.Grid HandHistoryListGrid;
		private global::Xamarin.Forms.Label lblHandStartTime;
		private global::Xamarin.Forms.Label lblHandNumber;
		private global::Xamarin.Forms.Label lblHandBlinds;
		private global::Xamarin.Forms.Label lblTourId;
		private global::Xamarin.Forms.Label lblNoHandsPlayed;
		private global::Xamarin.Forms.ListView LastHandDetailsListView;
		private global::Xamarin.Forms.ListView HandHistoryListview;
		private global::MisaZa.Views.CommanPages.LoadingPage PageLoader;
		private global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView closeArea;

		private sealed partial class StageRowTemplate
		{
			internal PlayerHandHistory root;
			internal object[] parentValues;
		}

		/// <summary>
		/// Loader of one player action row inside a stage row: the page's action template.
		/// </summary>
		private sealed class ActionRowTemplate
		{
			internal PlayerHandHistory root;
			internal object[] parentValues;

			internal object LoadDataTemplate()
			{
				return root.CreateHandActionTemplate().CreateContent();
			}
		}
	}
}
