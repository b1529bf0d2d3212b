/*
 * Sign-in page: it checks the typed e-mail and password, connects the shared socket client and
 * sends a tab-separated LOGIN command. The result comes back from the App as the LoginSuccess or
 * LoginFailed message. The page listens for these only while it is on screen, subscribing in
 * OnAppearing and unsubscribing in OnDisappearing. On success, the page given to the constructor
 * becomes the root of a new NavigationPage.
 */
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.LOGIN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        #region Variable declaration
        /// <summary>
        /// Held until the server accepts the sign-in, when it becomes the new root page.
        /// </summary>
        private readonly Page nextPage;
        #endregion

        #region Parameterized constructor
        public LoginPage(Page NextPage)
        {
            nextPage = NextPage;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        #endregion

        #region Events
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Replies arrive later from the App, not from OnSignInClick; a failure's message text
            // is shown as it is in the message label.
            MessagingCenter.Subscribe<App>(this, "LoginSuccess", (sender) => OnLoginSuccess());
            MessagingCenter.Subscribe<App, string>(this, "LoginFailed", (sender, message) => lblLoginMessage.Text = message);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<App>(this, "LoginSuccess");
            MessagingCenter.Unsubscribe<App, string>(this, "LoginFailed");
        }

        /// <summary>
        /// Checks the fields and sends the e-mail and password to the game server.
        /// </summary>
        public async void OnSignInClick(object sender, EventArgs args)
        {
            try
            {
                // Only the e-mail is trimmed; the password is sent exactly as typed, and a null
                // field counts as empty.
                string email = (txtEmail.Text ?? "").Trim();
                string password = txtPassword.Text ?? "";
                lblLoginMessage.Text = "";
                if (email == "")
                {
                    lblLoginMessage.Text = (string)new TranslateExtension { Text = "EnterEmail" }.ProvideValue(null);
                    return;
                }
                if (password == "")
                {
                    lblLoginMessage.Text = (string)new TranslateExtension { Text = "EnterPassword" }.ProvideValue(null);
                    return;
                }
                var user = App.objMainUserViewModel;
                // If the connection fails, a translated message is shown and nothing is sent.
                if (!await user.objAsyncSocketClient.ConnectAsync())
                {
                    lblLoginMessage.Text = (string)new TranslateExtension { Text = "NoConnection" }.ProvideValue(null);
                    return;
                }
                user.Password = password;
                // The fields are separated by tabs and the line ends with a newline; this call
                // gives no result back, which comes only through the subscribed messages.
                user.objAsyncSocketClient.SendCommand.Execute("LOGIN\t" + email + "\t" + password + "\n");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoginPage-OnSignInClick " + ex.Message);
            }
        }

        /// <summary>
        /// The server has accepted the user: the home page takes the screen.
        /// </summary>
        private void OnLoginSuccess()
        {
            try
            {
                // Replacing MainPage drops this page and its navigation stack.
                Application.Current.MainPage = new NavigationPage(nextPage);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoginPage-OnLoginSuccess " + ex.Message);
            }
        }
        #endregion
    }
}
