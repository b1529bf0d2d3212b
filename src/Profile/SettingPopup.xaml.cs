/*
 * Shows a settings menu whose entries come from a profile view model, and opens a sub-popup for
 * the entry the user taps. The constructor sets the view model as binding context, builds the
 * XAML, then starts loading the menu. Each tap goes from Handle_ItemTapped to OnSetttingTap, which
 * compares the item's SMenuName with fixed strings and pushes the matching page onto the Rg popup
 * stack. Six sub-pages are built once with this popup and reused, and each page's IsPageOpen flag
 * stops a repeated tap from pushing it twice. Handlers catch their exceptions, and most log them
 * through ModCommon.TraceLog.
 */
namespace MisaZa.Views.Profile {
	
	
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class SettingPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
		
		global::MisaZa.ViewModels.Profile.ProfilePageViewModel vm = new global::MisaZa.ViewModels.Profile.ProfilePageViewModel();

		/// <summary>
		/// Stays null until the first Password tap, and a fresh page is built on every open;
		/// ObjBindMailBox below works the same way for BINDEMAIL.
		/// </summary>
		global::MisaZa.Views.Profile.Changepassword ObjChangepassword;

		global::MisaZa.Views.Profile.GeneralSettingPopupPage ObjGeneralSettingPopupPage = new global::MisaZa.Views.Profile.GeneralSettingPopupPage();

		global::MisaZa.Views.Profile.SoundSettingPopupPage ObjSoundSettingPopupPage = new global::MisaZa.Views.Profile.SoundSettingPopupPage();

		global::MisaZa.Views.Profile.ThemeSettingPopupPage ObjThemeSettingPopupPage = new global::MisaZa.Views.Profile.ThemeSettingPopupPage();

		global::MisaZa.Views.Profile.GameSettingPopupPage ObjGameSettingPopupPage = new global::MisaZa.Views.Profile.GameSettingPopupPage();

		global::MisaZa.Views.Profile.LanguagePopup ObjLanguagePopup = new global::MisaZa.Views.Profile.LanguagePopup("Settings");

		global::MisaZa.Views.Profile.SwitchAccountPopup ObjSwitchAccountPopup = new global::MisaZa.Views.Profile.SwitchAccountPopup("SETTINGS");

		global::MisaZa.Views.Profile.ChatSettingPopup ObjChatSettingPopup = new global::MisaZa.Views.Profile.ChatSettingPopup();

		global::MisaZa.Views.Profile.BindMailBox ObjBindMailBox;

		public SettingPopup() {
			// Set before InitializeComponent, so the elements built from XAML take vm as their
			// binding context as they are created.
			BindingContext = vm;
			InitializeComponent();
			// This is async void, so the constructor returns before the menu list is filled.
			BindDataToSettingsListView();
		}

		private void OnBtnClosePopup(object sender, global::System.EventArgs args) {
			try {
				// Popping only when the stack is not empty. The returned task is not awaited, so
				// this handler returns before the pop finishes.
				if (global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0) {
					global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
				}
			} catch (global::System.Exception) {
			}
		}

		/// <summary>
		/// Awaits vm.ShowSettingList and only then assigns vm.SettingsMenuList. If loading throws,
		/// ItemsSource stays unset and only the message is logged.
		/// </summary>
		public async void BindDataToSettingsListView() {
			try {
				await vm.ShowSettingList();
				SettingsMenu.ItemsSource = vm.SettingsMenuList;
			} catch (global::System.Exception ex) {
				global::MisaZa.UtilityClasses.ModCommon.TraceLog("Error Settings-BindDataToSettingsListView " + ex.Message);
			}
		}

		private void Handle_ItemTapped(object sender, global::Xamarin.Forms.ItemTappedEventArgs e) {
			try {
				// A tap with no item, such as a cleared selection, is ignored.
				if (e.Item == null) {
					return;
				}
				OnSetttingTap(e.Item);
			} catch (global::System.Exception ex) {
				global::MisaZa.UtilityClasses.ModCommon.TraceLog("Error Settings-Handle_ItemTapped " + ex.Message);
			}
		}

		/// <summary>
		/// SMenuName is resolved at run time because ObjSettings is dynamic. Comparisons are exact
		/// and case-sensitive, and "BINDEMAIL" is upper case. If a page is already open, its branch
		/// fails and the later names cannot match, so nothing happens. Unknown names also do
		/// nothing.
		/// </summary>
		public async void OnSetttingTap(dynamic ObjSettings) {
			try {
				if (ObjSettings.SMenuName == "General" && !ObjGeneralSettingPopupPage.IsPageOpen) {
					// The flag is set before the awaited push, so a second tap while the push is
					// still running is skipped.
					ObjGeneralSettingPopupPage.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjGeneralSettingPopupPage, true);
				} else if (ObjSettings.SMenuName == "Sound" && !ObjSoundSettingPopupPage.IsPageOpen) {
					ObjSoundSettingPopupPage.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjSoundSettingPopupPage, true);
				} else if (ObjSettings.SMenuName == "Theme" && !ObjThemeSettingPopupPage.IsPageOpen) {
					ObjThemeSettingPopupPage.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjThemeSettingPopupPage, true);
				} else if (ObjSettings.SMenuName == "Password") {
					try {
						// Password and BINDEMAIL check the flag inside their branch, and return
						// leaves the method early.
						if (ObjChangepassword != null && ObjChangepassword.IsPageOpen) {
							return;
						}
						ObjChangepassword = new global::MisaZa.Views.Profile.Changepassword();
						ObjChangepassword.IsPageOpen = true;
						await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjChangepassword, true);
					} catch (global::System.Exception ex) {
						global::MisaZa.UtilityClasses.ModCommon.TraceLog("Error Settings-OnSetttingTap[OPEN CHANNGE PASSWORD] " + ex.Message);
					}
				} else if (ObjSettings.SMenuName == "Game" && !ObjGameSettingPopupPage.IsPageOpen) {
					ObjGameSettingPopupPage.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjGameSettingPopupPage, true);
				} else if (ObjSettings.SMenuName == "Language" && !ObjLanguagePopup.IsPageOpen) {
					ObjLanguagePopup.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjLanguagePopup, true);
				} else if (ObjSettings.SMenuName == "SwitchAccount" && !ObjSwitchAccountPopup.IsPageOpen) {
					ObjSwitchAccountPopup.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjSwitchAccountPopup, true);
				} else if (ObjSettings.SMenuName == "Chat" && !ObjChatSettingPopup.IsPageOpen) {
					ObjChatSettingPopup.IsPageOpen = true;
					await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjChatSettingPopup, true);
				} else if (ObjSettings.SMenuName == "BINDEMAIL") {
					try {
						if (ObjBindMailBox != null && ObjBindMailBox.IsPageOpen) {
							return;
						}
						ObjBindMailBox = new global::MisaZa.Views.Profile.BindMailBox();
						ObjBindMailBox.IsPageOpen = true;
						await global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjBindMailBox, true);
					} catch (global::System.Exception ex) {
						global::MisaZa.UtilityClasses.ModCommon.TraceLog("Error Settings-OnSetttingTap[OPEN BINDEMAIL POPUP] " + ex.Message);
					}
				}
			} catch (global::System.Exception ex) {
				global::MisaZa.UtilityClasses.ModCommon.TraceLog("Error Settings-OnSetttingTap " + ex.Message);
			}
		}

		/// <summary>
		/// Returns false, so this page does not claim the back press.
		/// </summary>
		protected override bool OnBackButtonPressed() {
			return false;
		}

		protected override void OnDisappearing() {
			base.OnDisappearing();
			// Clearing Content drops this page's view tree, so this instance shows no content if
			// it appears again.
			Content = null;
		}
	}
}
