/*
 * xUnit tests that drive the app through a Phone harness, which runs text commands such as "tap"
 * or "type" against named elements, waits with Until, and exposes the current page and the
 * requests its server received. Start tests cover choosing a language on first launch and the
 * login screen on later launches. Sign-in tests cover empty fields, a wrong password and a
 * successful sign-in.
 */
using System.Globalization;
using System.Linq;
using Android.App;
using MisaZa.UtilityClasses;
using MisaZa.Views.CashGames;
using MisaZa.Views.Lobby;
using MisaZa.Views.LOGIN;
using MisaZa.Views.Profile;
using Xamarin.Forms;
using Xunit;

namespace MisaZa.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStart_HindiThenConfirm_StoresLanguageAndShowsTheLoginInHindi()
        {
            using (var phone = new Phone(languageChosen: false))
            {
                Assert.IsType<LanguagePageIOS>(phone.Page);
                bool? onMainThread = null;
                // Records whether MainPage was replaced without needing an invoke; if MainPage
                // never changes, it stays null and the check below fails.
                App.Current.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(App.MainPage)) onMainThread = !Device.IsInvokeRequired; };
                phone.Run("tap HindiBtn");
                phone.Run("tap lblConfirm");
                // The switch to LoginPage happens after the confirm tap, so it is waited for
                // rather than checked at once.
                phone.Until(() => phone.Page is LoginPage);
                Assert.True(onMainThread);
                Assert.Equal("hi", SettingsImplementationChanges.Lang);
                Assert.Equal("NO", SettingsImplementationChanges.ShowLangPopup);
                // The language choice also sets the default UI culture, which is why the texts
                // checked below come out in Hindi.
                Assert.Equal("hi", CultureInfo.DefaultThreadCurrentUICulture.Name);
                phone.Run("tap lblSignIn");
                // No e-mail was typed, so the login header and the empty e-mail message are joined
                // with a slash and checked in one assertion.
                Assert.Equal("साइन इन / कृपया अपना ई-मेल दर्ज करें।", phone.Find<Label>("lblLoginHeader").Text + " / " + phone.Find<Label>("lblLoginMessage").Text);
            }
        }

        [Fact]
        public void LaterStart_OpensOnLogin()
        {
            using (var phone = new Phone())
                Assert.IsType<LoginPage>(phone.Page);
        }

        [Fact]
        public void CashGameClosed_StartsMainActivity()
        {
            using (new Phone())
            {
                Activity.Launch(typeof(CashGameClosed));
                Assert.IsType<MainActivity>(Activity.BackStack.Last());
            }
        }
    }

    public class SignInTests
    {
        /// <summary>
        /// Each row leaves exactly one field empty.
        /// </summary>
        [Theory]
        [InlineData("", "secret1", "Please enter your e-mail.")]
        [InlineData("player1@misaza.test", "", "Please enter your password.")]
        public void MissingField_IsRefusedBeforeTheServer(string email, string password, string message)
        {
            using (var phone = new Phone())
            {
                phone.Run("type txtEmail " + email);
                phone.Run("type txtPassword " + password);
                phone.Run("tap lblSignIn");
                Assert.Equal(message, phone.Find<Label>("lblLoginMessage").Text);
                Assert.Empty(phone.Server.Received);
            }
        }

        [Fact]
        public void WrongPassword_IsRefusedWithTheServersMessage()
        {
            using (var phone = new Phone())
            {
                phone.Run("type txtEmail player1@misaza.test");
                phone.Run("type txtPassword wrong");
                phone.Run("tap lblSignIn");
                // The server's reply arrives later, so the label is polled until it shows the
                // message.
                phone.Until(() => phone.Find<Label>("lblLoginMessage").Text == "Wrong e-mail or password.");
                Assert.IsType<LoginPage>(phone.Page);
            }
        }

        [Fact]
        public void RightPair_ShowsHomeWithTheUsersChips()
        {
            using (var phone = new Phone())
            {
                phone.SignIn("player2@misaza.test", "secret2");
                Assert.IsType<MainTabPage>(phone.Page);
                Assert.Equal("player2@misaza.test", App.objMainUserViewModel.UserEmail);
                // PlayerChip is compared as a number, while VIPChips and UserId are compared as
                // strings.
                Assert.Equal(8000, App.objMainUserViewModel.PlayerChip);
                Assert.Equal("15", App.objMainUserViewModel.VIPChips);
                Assert.Equal("1002", App.objMainUserViewModel.UserId);
            }
        }
    }
}
