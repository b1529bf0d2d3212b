/*
 * Lets the user pick a table, a face-card deck and a card back from three tiled lists in a popup,
 * then save or reset those picks. On appearing, three loaders ask the shared view model to rebuild
 * each list and bind it to its FlowListView. Tapping an item highlights only that item through
 * ImageOpacity2 and records its name as the pending choice on the view model. Saving copies the
 * three pending names into the app-wide settings, applies the face card and broadcasts a
 * theme-change message. The reset handlers first overwrite both pending and stored names with
 * fixed defaults, then save and reload the lists so the highlight follows.
 */
using System;
using Xamarin.Forms;

namespace MisaZa.Views.Profile {

	[global::Xamarin.Forms.Xaml.XamlFilePathAttribute ("D:\\Xamarin\\MISAZA\\MisaZa\\MisaZa\\Views\\Profile\\ThemeSettingPopupPage.xaml")]
    public partial class ThemeSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage {

		/// <summary>
		/// Public flag that is cleared in OnDisappearing, so other code can read it to see whether
		/// the popup is still showing.
		/// </summary>
		public  bool IsPageOpen;

		#pragma warning disable 1591

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::Xamarin.Forms.Label lblThemeSettHdr;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::Xamarin.Forms.Image ImgClosePopup;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::Xamarin.Forms.Label lbltable;
		
		/// <summary>
		/// The three FlowListViews get their items from the matching view-model lists: TableList,
		/// CardList for face cards, and BackCardList.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::DLToolkit.Forms.Controls.FlowListView TableItemList;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::Xamarin.Forms.Label lblFacecard;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::DLToolkit.Forms.Controls.FlowListView FaceCardItemList;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::Xamarin.Forms.Label lblBackcard;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::DLToolkit.Forms.Controls.FlowListView BackCardItemList;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::Xamarin.Forms.Image ImgFooterBG;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::MisaZa.Views.ActionButton.SubmitImage LblBack;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		global::MisaZa.Views.ActionButton.SubmitImage lblSaveButton;

		global::Xamarin.Forms.Image resetAllImage, tableResetImage, faceCardResetImage, backCardResetImage;
		
		#pragma warning restore 1591

		/// <summary>
		/// One view model per popup instance, shared by every handler below; pending selections
		/// live here until SaveThemeSetting copies them out.
		/// </summary>
		ViewModels.Profile.ProfilePageViewModel vm = new ViewModels.Profile.ProfilePageViewModel();

        // Constructors

		public ThemeSettingPopupPage(){
		   // The binding context is set before InitializeComponent, so the bindings declared in
		   // the markup resolve against vm as soon as they are created.
		   this.BindingContext = vm;
			InitializeComponent();



		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The three loaders are async void and are not awaited, so they run interleaved, and
			// each binds its own list as soon as it finishes; a failure in one is logged inside it
			// and does not stop the others.
			GetTableList();
			GetFaceCardList();
			GetBackCardList();
		}

		/// <summary>
		/// get available backcard list
		/// </summary>
		public async void GetBackCardList() {
			// Because the method is async void, an exception could not reach the caller, so any
			// failure from the view model is logged here instead.
			try {
				await vm.ShowBackCardList();
				// The list is assigned after the await, so the view shows the list as rebuilt by
				// ShowBackCardList; the face-card and table loaders follow the same pattern.
				BackCardItemList.FlowItemsSource = vm.BackCardList;
			} catch (Exception e) {
				UtilityClasses.ModCommon.TraceLog("Error SoundSettings-GetBackCardList " + e.Message.ToString());
			}
		}

		/// <summary>
		/// get availabel facecard list
		/// </summary>
		public async void GetFaceCardList() {
			try {
				await vm.ShowFaceCardList();
				FaceCardItemList.FlowItemsSource = vm.CardList;
			} catch (Exception e) {
				UtilityClasses.ModCommon.TraceLog("Error SoundSettings-GetFaceCardList " + e.Message.ToString());
			}
		}

		/// <summary>
		/// get available table list
		/// </summary>
		public async void GetTableList() {
			try {
				await vm.ShowTableList();
				TableItemList.FlowItemsSource = vm.TableList;
			} catch (Exception e) {
				UtilityClasses.ModCommon.TraceLog("Error SoundSettings-GetTableList " + e.Message.ToString());
			}
		}


		/// <summary>
		/// handle table list tapped 
		/// </summary>
		private void ItemTapped( object sender, ItemTappedEventArgs e) {
			try {
                // A tap that carries no item is ignored, so the selection helpers never receive
                // null.
                if (e.Item == null)
                    return;
				TableItemTapped(e.Item);
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// handle facecard list tapped 
		/// </summary>
		private void FaceCardTapped(object sender, ItemTappedEventArgs e) {
			try {
                if (e.Item == null)
                    return;
				FaceItemTapped(e.Item);
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// handle backcard list tapped 
		/// </summary>
		private void BackCardTapped(object sender, ItemTappedEventArgs e) {
			try {
				if (e.Item == null)
					return;
				BackItemTapped(e.Item); 
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// handle backcard item
		/// </summary>
		/// <param name="ObjTemp"></param>
		private void BackItemTapped(dynamic ObjTemp) {
			try {
				// Every item is cleared before the tapped one is set, which keeps exactly one
				// highlighted: tapping the third of five back cards leaves opacities 0, 0, 1, 0,
				// 0.
				foreach (var backCard in vm.BackCardList) {
					backCard.ImageOpacity2 = 0;
				}
				// ObjTemp is dynamic, so ImageOpacity2 and BackCardName are resolved at run time;
				// an item lacking either throws here, and the catch logs it.
				ObjTemp.ImageOpacity2 = 1;
				// Only the pending choice changes here; nothing reaches the stored settings until
				// SaveThemeSetting runs.
				vm.SelectedBackCard = ObjTemp.BackCardName;
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// handle face card item
		/// </summary>
		/// <param name="ObjTemp"></param>
		private void FaceItemTapped(dynamic ObjTemp) {
			try {
				// Face cards are kept in CardList, and the tapped item's name is read from
				// CardName rather than a FaceCard-named property.
				foreach (var faceCard in vm.CardList) {
					faceCard.ImageOpacity2 = 0;
				}
				ObjTemp.ImageOpacity2 = 1;
				vm.SelectedFaceCard = ObjTemp.CardName;

			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Theme-FaceItemTapped " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// handle table item tapped
		/// </summary>
		/// <param name="ObjTemp"></param>
		private void TableItemTapped(dynamic ObjTemp) {
			try {
				foreach (var table in vm.TableList) {
					table.ImageOpacity2 = 0;
				}
				ObjTemp.ImageOpacity2 = 1;
				// The table name comes from TableName, mirroring the back-card and face-card
				// helpers.
				vm.SelectedTable = ObjTemp.TableName;
			}
			catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Theme setting-TableItemTapped " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// close popoup
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void CancelHandle_TouchCompleted (VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args){
			ClosePopup ();
		}

		/// <summary>
		/// save theme settings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args){
			try {
				// SaveThemeSetting rethrows on failure, so the catch below logs the error and the
				// lines after this call are skipped.
				SaveThemeSetting();
				UtilityClasses.CustomToast.ShortMessage("Theme settings saved successfully!!!");
				ClosePopup ();
			}catch(Exception ex){
				UtilityClasses.ModCommon.TraceLog ("Error Theme-Handle_TouchCompleted " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// save theme settings
		/// </summary>
		public void SaveThemeSetting(){
			try {
				// All three names are written on every save, so each save stores whatever is
				// pending in the view model for all three lists, not just the one that changed.
				UtilityClasses.SettingsImplementationChanges.TABLENAME = vm.SelectedTable;
				UtilityClasses.SettingsImplementationChanges.CARDDECK = vm.SelectedFaceCard;
				UtilityClasses.SettingsImplementationChanges.BACKCARDNAME = vm.SelectedBackCard; 
				// SetFaceCard is called only after all three settings have been written.
				UtilityClasses.ModCommon.SetFaceCard();
				// The message is sent with the current App as the sender and carries no other
				// arguments, so subscribers to "ChangeTableTheme" get no data with it.
				MessagingCenter.Send<App>((App)Application.Current, "ChangeTableTheme");
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog ("Error Theme-SaveThemeSetting " + ex.Message.ToString());
				// Passed on, so the caller shows no success toast and keeps the popup open.
				throw;
			}
		}

		/// <summary>
		/// close popup
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnBtnClosePopup(object sender, EventArgs args) {
			ClosePopup();
		}

		/// <summary>
		/// close popoup
		/// </summary>
		public void ClosePopup() {
			try {
				// Popping is skipped when the popup stack is empty, so closing twice, for example
				// from both the close image and the back control, does nothing the second time.
				if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0) {
					// PopAsync is not awaited, so ClosePopup returns before the pop completes, and
					// the try only covers the start of the call.
					Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
				}
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Theme-ClosePopup " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// reset table settings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public async void OnTableResetClick(object sender, EventArgs args) {
			try {
				// Chained assignment: the settings field is set to "GameTable1", and that same
				// value then becomes the pending table in the view model.
				vm.SelectedTable = UtilityClasses.SettingsImplementationChanges.TABLENAME = "GameTable1";
				// Because SaveThemeSetting writes all three pending names, a face card tapped but
				// not yet saved is also stored by this table reset; if the save throws, the catch
				// logs the error and the list reload and toast are skipped.
				SaveThemeSetting();
				// The list is reloaded after the save, so the highlighted tile follows the default
				// table.
				await vm.ShowTableList();
				TableItemList.FlowItemsSource = vm.TableList;
				UtilityClasses.CustomToast.ShortMessage("Table settings Reset successfully!!!");
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Theme-OnTableResetClick " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// reset facecard settings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public async void OnFaceCardResetClick(object sender, EventArgs args) {
			try {
				// Same steps as the table reset, with "facecards1" as the default face-card deck.
				vm.SelectedFaceCard = UtilityClasses.SettingsImplementationChanges.CARDDECK = "facecards1";
				SaveThemeSetting();
				await vm.ShowFaceCardList();
				FaceCardItemList.FlowItemsSource = vm.CardList;
				UtilityClasses.CustomToast.ShortMessage("Facecard settings Reset successfully!!!");
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Theme-OnFaceCardResetClick " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// reset backcard settings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public async void OnBackCardResetClick(object sender, EventArgs args) {
			try {
				// Same steps as the table reset, with "backcard3" as the default card back.
				vm.SelectedBackCard = UtilityClasses.SettingsImplementationChanges.BACKCARDNAME = "backcard3";
				SaveThemeSetting();
				await vm.ShowBackCardList();
				BackCardItemList.FlowItemsSource = vm.BackCardList;
				UtilityClasses.CustomToast.ShortMessage("Backcard settings Reset successfully!!!");
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Theme-OnBackCardResetClick " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// reset theme
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public void OnResetTapClick(object sender, EventArgs args) {
			// This handler forwards the tap to OnResetClick.
			OnResetClick();
		}

		/// <summary>
		/// reset entire themes
		/// </summary>
		public async void OnResetClick() {
			try {
				// All three defaults are set before a single save, so every stored setting returns
				// to its default at once, and one ChangeTableTheme message covers all three.
				vm.SelectedTable = UtilityClasses.SettingsImplementationChanges.TABLENAME = "GameTable1";
				vm.SelectedFaceCard = UtilityClasses.SettingsImplementationChanges.CARDDECK = "facecards1";
				vm.SelectedBackCard = UtilityClasses.SettingsImplementationChanges.BACKCARDNAME = "backcard3"; 
				SaveThemeSetting();
				// The lists are reloaded one after another, awaiting each, so a failure stops the
				// remaining reloads and the success toast, and is logged by the catch.
				await vm.ShowBackCardList();
				BackCardItemList.FlowItemsSource = vm.BackCardList;
				await vm.ShowFaceCardList();
				FaceCardItemList.FlowItemsSource = vm.CardList;
				await vm.ShowTableList();
				TableItemList.FlowItemsSource = vm.TableList;
				UtilityClasses.CustomToast.ShortMessage("Theme settings Reset successfully!!!");
			} catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error theme-OnResetClick " + ex.Message.ToString());
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// IsPageOpen is cleared after the base handler has run, whichever way the popup was
			// closed.
			IsPageOpen = false;
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning false leaves the back press unhandled, so the default back behaviour goes
			// ahead.
			return false;
		}
	}
}
