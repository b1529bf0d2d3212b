/*
 * Builds the cashier page that shows a player's deposit and withdraw record and routes the cashier
 * buttons. The constructor localizes the title and starts an asynchronous history request. Its
 * completion handler stores the full list in mTransferHistoryList, binds at most the first ten
 * entries through a code-built row template, and switches between the list and the noData view on
 * the main thread. Tapping the deposit/withdraw grid later rebinds the whole stored list. The
 * three mode switches each set one of the IsConvert, IsRecharge and IsCrypto flags, which
 * ConvertBtn_OnClicked reads to choose where to navigate. GetAccessToken is a separate chain that
 * passes a login token to GetBankList.
 */
using System;
using System.Collections.Generic;
using MisaZa.DependencyServices;
using MisaZa.LanguageHelpers;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>
        /// InitializeComponent has to run first, because it assigns toolBarTitle and the other
        /// named XAML elements that SetLanguage and the history callback use.
        /// </summary>
        public CashierHomePage()
        {
            InitializeComponent();
            
            SetLanguage();
            // The request only starts here and the constructor returns at once, so the history
            // layout stays unbound until the response arrives.
            GetDeghTransaferHistoryByPlayer();
        }

        void SetLanguage()
        {
            toolBarTitle.Text = DependencyService.Get<ILocalize>().GetValueByKey("DEPOSIT WITHDRAW RECORD", CommanMethods.GetLanguageCode());
        }

        /// <summary>
        /// Each call builds a new template and replaces the items source, so calling it again
        /// replaces any rows already shown. The template is set before the items source, so rows
        /// are built with it from the start.
        /// </summary>
        void SetHistoryBindableLayout(List<TransferHistoryList> transferHistoryList)
        {
            DataTemplate loadDataTemplate = new DataTemplate(() =>
            {
                // The star column weights 1, 20, 32, 15, 31 and 1 add up to 100, so each weight is
                // a percentage of the row width. For example, the amount column gets 32 percent,
                // and the two 1* columns act as thin side gutters.
                Grid Maingrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = new Thickness(0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*")},
                        new ColumnDefinition {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*")},
                        new ColumnDefinition {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("32*")},
                        new ColumnDefinition {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("15*")},
                        new ColumnDefinition {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("31*")},
                        new ColumnDefinition {Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*")},
                    },
                    RowDefinitions =
                    {
                        new RowDefinition {Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("60") },
                    },
                };

                Image dateBg = new Image
                {
                    Source = ImageSource.FromFile("date_bg"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    WidthRequest = 75,
                    HeightRequest = 34,
                };
                // The background image and the date label both sit in row 0, column 1. Because the
                // image is added to the grid first, the date text is drawn on top of it.
                Grid.SetRow(dateBg, 0);
                Grid.SetColumn(dateBg, 1);

                Label date = new Label
                {
                    FontSize = 10,
                    TextColor = Color.White,
                };
                Grid.SetRow(date, 0);
                Grid.SetColumn(date, 1);
                // The converter is looked up in the application resources each time a row is
                // built, so that resource key must be registered before the list is bound.
                date.SetBinding(Label.TextProperty, new Binding("DATE", BindingMode.Default, converter: (IValueConverter)
                        Application.Current.Resources["dateTimeToDateConverter"]));
                date.VerticalOptions = LayoutOptions.Center;
                date.HorizontalOptions = LayoutOptions.Center;

                Label amount = new Label
                {
                    FontSize = 12,
                };
                Grid.SetRow(amount, 0);
                Grid.SetColumn(amount, 2);
                amount.TextColor = Color.White;
                // The format always gives two decimals. For example, 12.5 is shown as "12.50" and
                // 3 as "3.00".
                amount.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0:0.00}"));
                amount.VerticalOptions = LayoutOptions.Center;
                amount.HorizontalOptions = LayoutOptions.CenterAndExpand;

                Label type = new Label
                {
                    FontSize = 12,
                };
                Grid.SetRow(type, 0);
                Grid.SetColumn(type, 3);
                type.TextColor = Color.White;
                type.SetBinding(Label.TextProperty, new Binding("TYPE"));
                type.VerticalOptions = LayoutOptions.Center;
                type.HorizontalOptions = LayoutOptions.StartAndExpand;        

                Label reference = new Label
                {
                    FontSize = 12,
                };
                Grid.SetRow(reference, 0);
                Grid.SetColumn(reference, 4);
                reference.TextColor = Color.White;
                reference.SetBinding(Label.TextProperty, new Binding("REFERENCE"));
                reference.VerticalOptions = LayoutOptions.Center;
                reference.HorizontalOptions = LayoutOptions.StartAndExpand;

                Maingrid.Children.Add(dateBg);
                Maingrid.Children.Add(date);
                Maingrid.Children.Add(amount);
                Maingrid.Children.Add(type);
                Maingrid.Children.Add(reference);

                return new ViewCell { View = Maingrid };
            });

            historyBindableLayout.ItemTemplate = loadDataTemplate;
            historyBindableLayout.ItemsSource = transferHistoryList;            
        }

        #region --Themes--
        /// <summary>
        /// The margin and padding strings are in Thickness order: left, top, right, bottom. For
        /// example, "18,0,18,0" gives 18 on each side and 0 at the top and bottom.
        /// </summary>
        private string largeBtnHeight = "40";
        private string regularBtnHeight = "35";
        private string smallBtnHeight = "25";

        private string largeTextSize = "17";
        private string regularTextSize = "15";
        private string smallTextSize = "12";
        private string largerMargin = "18,0,18,0";
        private string regularMargin = "12,0,12,0";
        private string smallMargin = "5,0,5,0";
        private string largerPadding = "10,8,10,8";
        private string regularPadding = "10,5,10,5";
        private string smallPadding = "4,2,4,2";

        void assignCustomTheme(string typeDelete)
        {
            var thmDict = CommanMethods.getCustomTheme();
            var btDict = CommanMethods.getCustombuttonTheme(GameUtils.getCustomButtons());
        }

        #endregion

        #region --Button Events--      

        /// <summary>
        /// When secure withdrawals are on, a LINKING-type account gets a "not verified" alert
        /// instead of the bank form, and any other type opens AddBankInfo. When they are off,
        /// AddBankInfo opens directly. In every path that acts, the device vibrates once.
        /// </summary>
        async void AddBankBtn_OnClicked(System.Object sender, System.EventArgs e)
        {
            if (GameUtils.SecureWithdrawals == true)
            {
                CommanMethods.Vibrate();
                if (GameUtils.Type == "LINKING")
                {
                    await Navigation.PushPopupAsync(new CommanPages.Custom_Alert_Recipt(DependencyService.Get<ILocalize>().GetValueByKey("Your Account Not Verified", CommanMethods.GetLanguageCode()) + ".", DependencyService.Get<ILocalize>().GetValueByKey("please_ann_Misaza_staff_to_verify_your_account", CommanMethods.GetLanguageCode()) + ".", "", null, "white"));
                }
                else
                {                   
                    await Navigation.PushAsync(new AddBankInfo());
                }
            }
            if (GameUtils.SecureWithdrawals == false)
            {
                CommanMethods.Vibrate();
                await Navigation.PushAsync(new AddBankInfo());
            }
        }

        /// <summary>
        /// The mode flags are checked in a fixed order: convert, then recharge, then crypto. While
        /// all three are still false, which is their starting state, tapping the button does
        /// nothing. In convert mode the secure-withdrawal flag chooses between the verification
        /// alert and the withdraw page.
        /// </summary>
        async void ConvertBtn_OnClicked(System.Object sender, System.EventArgs e)
        {
            if (IsConvert == true)
            {
                if (GameUtils.SecureWithdrawals == true)
                {
                    CommanMethods.Vibrate();
                    await Navigation.PushPopupAsync(new CommanPages.Custom_Alert_Recipt(DependencyService.Get<ILocalize>().GetValueByKey("Your Account Not Verified", CommanMethods.GetLanguageCode()) + ".", DependencyService.Get<ILocalize>().GetValueByKey("please_ann_Misaza_staff_to_verify_your_account", CommanMethods.GetLanguageCode()) + ".", "", null, "white"));
                }
                if (GameUtils.SecureWithdrawals == false)
                {
                    CommanMethods.Vibrate();
                    await Navigation.PushAsync(new MoneyContoller.Withdraw());
                }
            }
            else if (IsRecharge == true)
            {
                CommanMethods.Vibrate();
                await Navigation.PushAsync(new MoneyContoller.Recharge());
            }
            else if(IsCrypto == true)
            {
                CommanMethods.Vibrate();
                await Navigation.PushPopupAsync(new CommanPages.Custom_Alert_Recipt(DependencyService.Get<ILocalize>().GetValueByKey("title_alert", CommanMethods.GetLanguageCode()), DependencyService.Get<ILocalize>().GetValueByKey("Current is not open", CommanMethods.GetLanguageCode()), "", null, ""));
            }
        }

        /// <summary>
        /// Every switch handler sets exactly one of these flags to true and the other two to false.
        /// This keeps the selected mode exclusive for ConvertBtn_OnClicked.
        /// </summary>
        bool IsConvert = false, IsRecharge = false, IsCrypto = false;
        /// <summary>
        /// Work happens only when the switch turns on. Turning it off changes neither the flags nor
        /// the label colours, so the last mode that was switched on stays selected.
        /// </summary>
        void Handle_MoneyConvertSwitch(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            CommanMethods.Vibrate();
            if (MoneyConvertSwitch.IsToggled == true)
            {
                MoneyConvert.TextColor = Color.White;
                Charging.TextColor = Color.Gray;
                cryptocurrency.TextColor = Color.Gray;
                ConvertBtn.Text = DependencyService.Get<ILocalize>().GetValueByKey("Money Convert Btn", CommanMethods.GetLanguageCode());
                IsConvert = true;
                IsRecharge = false;
                IsCrypto = false;
            }
        }

        void Handle_ChargingSwitch(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            CommanMethods.Vibrate();
            if (ChargingSwitch.IsToggled == true)
            {
                MoneyConvert.TextColor = Color.Gray;
                Charging.TextColor = Color.White;
                cryptocurrency.TextColor = Color.Gray;
                ConvertBtn.Text = DependencyService.Get<ILocalize>().GetValueByKey("Charging", CommanMethods.GetLanguageCode());
                IsConvert = false;
                IsRecharge = true;
                IsCrypto = false;
            }
        }

        void Handle_cryptocurrencySwitch(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            CommanMethods.Vibrate();
            if (cryptocurrencySwitch.IsToggled == true)
            {
                MoneyConvert.TextColor = Color.Gray;
                Charging.TextColor = Color.Gray;
                cryptocurrency.TextColor = Color.White;
                ConvertBtn.Text = DependencyService.Get<ILocalize>().GetValueByKey("cryptocurrency", CommanMethods.GetLanguageCode());
                IsConvert = false;
                IsRecharge = false;
                IsCrypto = true;
            }
        }

        /// <summary>
        /// This handler only highlights the label when the switch turns on. Turning the switch off
        /// does not reset the colour.
        /// </summary>
        void Handle_TransferHistorySwitch(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            CommanMethods.Vibrate();
            if(TransferHistorySwitch.IsToggled == true)
            {
                TransferHistory.TextColor = Color.White;
            }
        }
        void Handle_DipositWithdrawHistorySwitch(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            CommanMethods.Vibrate();
            if(DipositWithdrawHistorySwitch.IsToggled == true)
            {
                DipositWithdrawHistory.TextColor = Color.White;
            }
        }

        /// <summary>
        /// When secure withdrawals are on, the verification alert is shown. Otherwise the tap only
        /// vibrates.
        /// </summary>
        async void TransferHistoryGrid_Tapped(System.Object sender, System.EventArgs e)
        {
            CommanMethods.Vibrate();
            if (GameUtils.SecureWithdrawals == true)
            {
                CommanMethods.Vibrate();
                await Navigation.PushPopupAsync(new CommanPages.Custom_Alert_Recipt(DependencyService.Get<ILocalize>().GetValueByKey("Your Account Not Verified", CommanMethods.GetLanguageCode()) + ".", DependencyService.Get<ILocalize>().GetValueByKey("please_ann_Misaza_staff_to_verify_your_account", CommanMethods.GetLanguageCode()) + ".", "", null, "white"));
            }
        }
        #endregion

        /// <summary>
        /// This method is the first step of a two-request chain. A successful login response is
        /// deserialized into RootObject, and its access_token goes straight to GetBankList, so the
        /// bank list is only requested after a token arrives.
        /// </summary>
        void GetAccessToken()
        {
            MyWebClient myWebClient = new MyWebClient();

            // The body is form-encoded key=value pairs joined by '&', in the shape of an OAuth
            // password grant.
            var sendData = "client_id=pay&client_secret=YOUR_CLIENT_SECRET&grant_type=password&username=pay&password=YOUR_PASSWORD";

            // The completion handler is attached before the upload starts, so the response cannot
            // arrive before anyone is listening for it.
            myWebClient.UploadStringCompleted += (s, e) =>
            {
                try
                {
                    if (e.Error == null)
                    {
                        ConsoleLogger.Log("pay_accessToken received");
                        // e.Result is read only after checking that e.Error is null.
                        var response = JsonConvert.DeserializeObject<RootObject>(e.Result);

                        GetBankList(response.access_token);
                    }
                    else
                    {
                        ConsoleLogger.Log("e.Error===" + e.Error.Message);
                    }
                }
                catch (Exception ex)
                {

                }
            };
            // The login request goes to the URL used before login, while the two service calls
            // below use the logged-in user URL.
            myWebClient.UploadStringAsync(new Uri(CommanMethods.web_url_before_login + MyWebClient.PAY_URL + "login.ashx"), sendData);
        }

        /// <summary>
        /// This field holds the full, uncapped history from the last successful response. It stays
        /// null until that response is deserialized, and DipositWithdrawHistoryGrid_Tapped checks
        /// for that null.
        /// </summary>
        List<TransferHistoryList> mTransferHistoryList;
        void GetDeghTransaferHistoryByPlayer()
        {
            MyWebClient myWebClient = new MyWebClient();

            // The action goes in the query string and the posted body is empty. The signature
            // header is computed over this same string, so the two must stay identical.
            var sendData = "action=GetDeghTransaferHistoryByPlayer";

            myWebClient.UploadStringCompleted += (s, e) =>
            {

                try
                {
                    if (e.Error == null)
                    {
                        ConsoleLogger.Log("GetDeghTransaferHistoryByPlayer=" + e.Result);

                        // If the body is the JSON literal null, Json.NET returns null. The Count
                        // check below then throws, and the catch block writes that error to the
                        // trace log.
                        mTransferHistoryList = JsonConvert.DeserializeObject<List<TransferHistoryList>>(e.Result);

                        int i = 0;

                        List<TransferHistoryList> mList = new List<TransferHistoryList> ();

                        // The shown list is capped at ten entries, in server order. For example,
                        // 25 entries give i = 10, 4 entries give i = 4, and 0 entries skip the
                        // loop, which leaves mList empty.
                        if(mTransferHistoryList.Count >= 10)
                        {
                            i = 10;
                        }
                        else
                        {
                            i = mTransferHistoryList.Count;
                        }
                        for (int j = 0; j < i ; j++)
                        {
                            mList.Add(mTransferHistoryList[j]);
                        }

                        // Binding and visibility changes touch UI elements, so they are queued
                        // onto the main thread. mList is captured by the closure.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SetHistoryBindableLayout(mList);

                            // An empty response hides the list and shows the noData view, so the
                            // page never shows an empty list area.
                            if (mList.Count <= 0)
                            {
                                noData.IsVisible = true;
                                historyBindableLayout.IsVisible = false;
                            }
                            else
                            {
                                noData.IsVisible = false;
                                historyBindableLayout.IsVisible = true;
                            }
                        });
                    }
                    else
                    {                        
                        ConsoleLogger.Log("e.Error == null");
                    }
                }
                catch (Exception ex) { ModCommon.TraceLog("Error Cashier-GetDeghTransaferHistoryByPlayer " + ex.Message); }
            };
            // A new MyWebClient is created on every call, so each request carries only the headers
            // added here.
            myWebClient.Headers.Add("X-GP-SIGN", CommanMethods.GetSignature(sendData, "", 2));
            myWebClient.UploadStringAsync(new Uri(CommanMethods.web_url_login_user + MyWebClient.PAY_URL + "service.ashx?" + sendData), "");
        }

        /// <summary>
        /// The bearer token from GetAccessToken goes with the same kind of signed, query-string
        /// action as the history call. The response body is only written to the console log.
        /// </summary>
        void GetBankList(string access_token)
        {
            MyWebClient myWebClient = new MyWebClient();

            var sendData = "action=GetBankList";

            myWebClient.UploadStringCompleted += (s, e) =>
            {
                try
                {
                    ConsoleLogger.Log("GetBankList=" + e.Result);
                }
                catch(Exception ex) { }
            };
            myWebClient.Headers.Add("Authorization", "Bearer " + access_token);
            myWebClient.Headers.Add("X-GP-SIGN", CommanMethods.GetSignature(sendData, "", 2));
            myWebClient.UploadStringAsync(new Uri(CommanMethods.web_url_login_user + MyWebClient.PAY_URL + "service.ashx?" + sendData), "");
        }

        /// <summary>
        /// Unlike the initial load, this binds the whole stored list with no ten-entry cap. If no
        /// response has been stored yet, or the list is empty, an alert popup is shown instead and
        /// the current view is left as it is.
        /// </summary>
        async void DipositWithdrawHistoryGrid_Tapped(System.Object sender, System.EventArgs e)
        {
            if(mTransferHistoryList == null || mTransferHistoryList.Count <= 0)
            {
                await Navigation.PushPopupAsync(new CommanPages.Wrong_fill_popup_page(DependencyService.Get<ILocalize>().GetValueByKey("title_alert", CommanMethods.GetLanguageCode()), DependencyService.Get<ILocalize>().GetValueByKey("There is no data", CommanMethods.GetLanguageCode())));
            }
            else
            {
                SetHistoryBindableLayout(mTransferHistoryList);
            }
        }
    }
}
