/*
 * Drives the app's shared popups through a simulated phone: each test builds a Phone, signs in,
 * sends it text commands such as "back" or "tap <name>", and then checks the popup stack, control
 * texts and the lines the fake server received. Each using block disposes its Phone, so no test
 * relies on another's session. Logout, quitting, reconnecting and page loads finish after the
 * command that starts them, so the tests wait for them with Until and a condition.
 */
using System;
using System.Linq;
using Android.App;
using DeviceStandIn;
using MisaZa.Views.ActionButton;
using MisaZa.Views.CommanPages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace MisaZa.Tests
{
    public class CommonPagesTests
    {
        /// <summary>
        /// The top popup is the last one pushed; LastOrDefault gives null on an empty stack, so a
        /// type check on it fails instead of throwing.
        /// </summary>
        static ContentPage TopPopup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Received lines start with "&gt;" (the reconnect test counts lines starting "&gt;LOGIN"),
        /// so matching the ending together with the "&gt;" counts a command only when it is exactly
        /// line, not one that merely ends in those letters.
        /// </summary>
        static bool Sent(Phone phone, string line) => phone.Server.Received.Any(r => r.EndsWith(">" + line));

        [Fact]
        public void BackOnHome_PushesTranslatedCloseAppPopup_CloseIconPopsIt()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("back");
                // IsType checks and casts at once, so the popup that back pushed must be exactly
                // CloseApplicationPopup, attached to the running Application.
                var popup = Assert.IsType<CloseApplicationPopup>(TopPopup);
                Assert.Same(Xamarin.Forms.Application.Current, popup.Parent);
                Assert.True(popup.IsPageOpen);
                Assert.Equal("EXIT", phone.Find<Label>("lblCloseAppHeader").Text);
                // Closing through the X image must both empty the stack and clear the popup's own
                // IsPageOpen flag.
                phone.Run("tap ImgClosePopup");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
                Assert.False(popup.IsPageOpen);
            }
        }

        [Fact]
        public void CloseAppNo_ReachesThePopupsHandlerAndClosesIt()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("back");
                // No only closes the popup; QuitRequested staying false shows it did not start the
                // quit path that Yes takes.
                phone.Run("tap ImgNo");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
                Assert.False(Forms.QuitRequested);
            }
        }

        [Fact]
        public void CloseAppYes_LogsOutClosesSocketAndFinishesTheActivity()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                // The activity is taken before back and Yes, so the finishing check is made on the
                // activity the app was running in when the user quit.
                var activity = Activity.BackStack.Last();
                phone.Run("back");
                phone.Run("tap ImgYes");
                // Quitting completes after the tap, so the checks on logout, socket and activity
                // wait for QuitRequested first.
                phone.Until(() => Forms.QuitRequested);
                Assert.True(Sent(phone, "LOGOUT"));
                Assert.False(App.objMainUserViewModel.objAsyncSocketClient.IsConnected);
                Assert.True(activity.IsFinishing);
            }
        }

        [Fact]
        public void DisabledSubmitImage_IgnoresATap()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("back");
                // The Yes image is disabled after the popup is up, so the popup stays on top; no
                // LOGOUT afterwards shows the tap on the disabled image was ignored.
                phone.Find<SubmitImage>("ImgYes").IsEnabled = false;
                Assert.NotNull(Screen.Run("tap ImgYes"));
                Program.Settle();
                Assert.False(Sent(phone, "LOGOUT"));
                Assert.IsType<CloseApplicationPopup>(TopPopup);
            }
        }

        [Fact]
        public void NewerRelease_ShowsUpdate_UpdateOpensThePackageAndCloses()
        {
            using (var phone = new Phone())
            {
                // The server's release is raised before SignIn, so the version check that follows
                // signing in sees a newer one; SameRelease leaves the data as is and expects no
                // popup.
                phone.Server.Data.appRelease.latestVersion = "1.1.0";
                phone.SignIn();
                phone.Until(() => TopPopup is UpdateAppVersion);
                Assert.Equal("MisaZa has a new version,Please update it!", phone.Find<Label>("lblMessage").Text);
                // The same UpdateAppVersion popup carries both the update and the maintenance
                // notice; in update mode the maintenance image is hidden.
                Assert.False(phone.Find<SubmitImage>("ImgMaintanance").IsVisible);
                // Back leaves the update popup on top, so Update is the only way on.
                phone.Run("back");
                Assert.IsType<UpdateAppVersion>(TopPopup);
                phone.Run("tap ImgUpdate");
                phone.Until(() => Forms.QuitRequested);
                // The package address is the server's base URL with /app/MisaZa.apk appended, and
                // updating also sends LOGOUT before the app quits.
                Assert.Contains(new Uri(phone.Server.BaseUrl + "/app/MisaZa.apk"), Forms.OpenedUris);
                Assert.True(Sent(phone, "LOGOUT"));
            }
        }

        [Fact]
        public void SameRelease_ShowsNoUpdate()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        [Fact]
        public void Maintenance_ShowsNotice_OkLogsOutAndCloses()
        {
            using (var phone = new Phone())
            {
                phone.Server.Data.appRelease.maintenance = true;
                phone.SignIn();
                phone.Until(() => TopPopup is UpdateAppVersion);
                Assert.Equal("MisaZa is under maintanance!", phone.Find<Label>("lblMessage").Text);
                phone.Run("tap ImgMaintanance");
                phone.Until(() => Forms.QuitRequested);
                Assert.True(Sent(phone, "LOGOUT"));
            }
        }

        [Fact]
        public void SocketDown_ShowsNoInternetView_GoneWhenSignedInAgain()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("drop");
                // The no-connection notice is a popup whose Content is NoInternetView; the ?.
                // keeps the check false while the stack is empty.
                phone.Until(() => TopPopup?.Content is NoInternetView);
                Assert.Equal("No connection. Reconnecting...", phone.Find<Label>("lblNoInternet").Text);
                // The popup goes away by itself after reconnecting, and two LOGIN lines, the first
                // sign-in and the one after the drop, show the app signed in again.
                phone.Until(() => PopupNavigation.Instance.PopupStack.Count == 0);
                phone.Until(() => phone.Server.Data.FindByEmail("player1@misaza.test").loggedIn);
                Assert.Equal(2, phone.Server.Received.Count(r => r.StartsWith(">LOGIN")));
            }
        }

        [Fact]
        public void MyAccount_LoadsTheAccountPageFromTheEncryptedSession()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("tap lblMyAccount");
                var browser = phone.Find<WebView>("Browser");
                phone.Until(() => WebViewRenderer.TextOf(browser).Contains("Chips 25000"));
                // The page shows the account's chips while its URL carries no plain user name.
                Assert.DoesNotContain("player1", ((UrlWebViewSource)browser.Source).Url);
                Assert.Equal("My Account", phone.Find<Label>("lblHeader").Text);
                phone.Run("tap ImgClosePopup");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        [Fact]
        public void Sponsor_LoadsTheSponsorsAddress()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("tap lblSponsor");
                var browser = phone.Find<WebView>("Browser");
                phone.Until(() => WebViewRenderer.TextOf(browser).Contains("Mumbai Poker Open"));
                Assert.Equal("Sponser", phone.Find<Label>("lblHeader").Text);
            }
        }

        [Fact]
        public void Notifications_ShowsTheServersNotices_CloseRaisesPopupClose()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("tap lblNotifications");
                var popup = Assert.IsType<NotificationBaners>(TopPopup);
                bool closed = false;
                // The handler is attached before closing so the flag records that the close raised
                // PopupClose.
                popup.PopupClose += () => closed = true;
                var view = phone.Find<WebView>("WV_AppNotifications");
                phone.Until(() => WebViewRenderer.TextOf(view).Contains("Weekend Freeroll"));
                phone.Run("tap ImgClosePopup");
                Assert.True(closed);
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }
    }
}
