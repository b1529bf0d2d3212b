/*
 * Builds the table page's overlay controls in code and adds each one to MainGridLayout: the
 * sponsor logo, chat, slider and game-options icons, ten hidden emoji images, and the bet, raise,
 * bet-bar, action, pre-play and action-control panels. Each control is created with fixed sizes,
 * and most are offset from centre by multiplying design units by App.DisplayScaleX or
 * App.DisplayScaleY. Taps and panel events are forwarded to handler methods on the page, so the
 * visual layer stays thin. Children are added in a fixed order, and in a Xamarin.Forms Grid later
 * children draw above earlier ones that share a cell, so the order of these calls sets which
 * control is on top.
 */
using MisaZa.UtilityClasses;
using MisaZa.Views.GameTables.SubViews;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables
{
    public partial class GameTable : ContentPage
    {
        #region CST
        #region Expands
        /// <summary>
        /// Creates the sponsor logo, chat icon, optional slider button and game-options icon, and
        /// wires their taps. One try block covers the whole method and only logs ex.Message, so a
        /// failure partway leaves the earlier controls on the grid and the later ones missing. Each
        /// call subscribes another handler with +=, so running it twice would make one tap call the
        /// handler twice.
        /// </summary>
        public void ChatAndMenuIcon()
        {
            try
            {
                SponserLogoRecognizer.Tapped += (sender, e) =>
                {
                    OnSponserLogoTapped();
                };
                // The offset is scaled and then rounded to one decimal: with DisplayScaleY = 1.2
                // the logo moves 6.0 units up from the centre.
                SponserLogo = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 250,
                    HeightRequest = 80,
                    TranslationY = Math.Round(App.DisplayScaleY * -5, 1),
                };
                SponserLogo.GestureRecognizers.Add(SponserLogoRecognizer);

                // Source is not set directly. It comes from the "SponserLogo" property of the
                // inherited BindingContext, passed through the SetTableSponserLogo converter, so
                // the logo changes whenever that property raises a change.
                SponserLogo.SetBinding(Image.SourceProperty, new Binding("SponserLogo", converter: SetTableSponserLogo));

                // Row 0 with a span of 2 and column 0 lets the logo overlay the whole table area
                // instead of one cell. Its final position then depends only on the Center options
                // and the translation. The other overlay icons use the same placement.
                Grid.SetRow(SponserLogo, 0);
                Grid.SetRowSpan(SponserLogo, 2);
                Grid.SetColumn(SponserLogo, 0);
                MainGridLayout.Children.Add(SponserLogo);

                ChatIconRecognizer.Tapped += (sender, e) =>
                {
                    OnChatPopupClick();
                };
                SloderIconRecognizer.Tapped += (sender, e) =>
                {
                    SliderOpenClose();
                };
                // With a scale of 1 the chat icon sits 110 units right of and 170 units below the
                // grid centre.
                IconChat = new Image
                {
                    Source = @"chat.png",
                    WidthRequest = 35,
                    HeightRequest = 35,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TranslationX = Math.Round(App.DisplayScaleX * 110, 1),
                    TranslationY = Math.Round(App.DisplayScaleY * 170, 1),
                };
                IconChat.GestureRecognizers.Add(ChatIconRecognizer);
                Grid.SetRow(IconChat, 0);
                Grid.SetRowSpan(IconChat, 2);
                Grid.SetColumn(IconChat, 0);
                MainGridLayout.Children.Add(IconChat);

                // These Omaha table variants move the chat icon up, from 170 to 135 scaled units
                // below centre, after the default position has been applied.
                if (IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                {
                    IconChat.TranslationY = Math.Round(App.DisplayScaleY * 135, 1);
                }
                // The slider button is only created for users who are not play-money users. For
                // play-money users imgSlider is not assigned here, but SloderIconRecognizer still
                // has its handler attached above.
                if (!ModCommon.IsPlayMoneyUser)
                {
                    imgSlider = new Image
                    {
                        Source = @"slider_panel_btn.png",
                        WidthRequest = 50,
                        HeightRequest = 50,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        TranslationX = Math.Round(App.DisplayScaleX * 5, 1),
                        TranslationY = Math.Round(App.DisplayScaleY * 170, 1),
                    };
                    imgSlider.GestureRecognizers.Add(SloderIconRecognizer);
                    Grid.SetRow(imgSlider, 0);
                    Grid.SetRowSpan(imgSlider, 2);
                    Grid.SetColumn(imgSlider, 0);
                    MainGridLayout.Children.Add(imgSlider);
                }

                //Slide Up Icon
                IconslideUpSettingsRecognizer.Tapped += (sender, e) =>
                {
                    IconslideUpSettingsRecognizer_Tapped();
                };
                // Start alignment keeps this icon on the left edge next to the slider button, 28
                // scaled units lower (198 compared with 170).
                IconslideUpSettings = new Image
                {
                    Source = @"icon_GameOptions.png",
                    HeightRequest = 30,
                    WidthRequest = 40,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    TranslationX = Math.Round(App.DisplayScaleX * 9, 1),
                    TranslationY = Math.Round(App.DisplayScaleY * 198, 1)
                };
                IconslideUpSettings.GestureRecognizers.Add(IconslideUpSettingsRecognizer);
                Grid.SetRow(IconslideUpSettings, 0);
                Grid.SetRowSpan(IconslideUpSettings, 2);
                Grid.SetColumn(IconslideUpSettings, 0);
                MainGridLayout.Children.Add(IconslideUpSettings);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable ChatAndMenuIcon : " + ex.Message);
            }
           
        }

        /// <summary>
        /// Opens the bottom options menu only when the user may act on it; otherwise it does
        /// nothing or shows a toast.
        /// </summary>
        private void IconslideUpSettingsRecognizer_Tapped()
        {
            try
            {
                // A seat number above 0 is taken to mean the user is seated. If IsReleaseMemory is
                // true, the toast asking the user to sit is shown even when they are seated.
                if ((!IsReleaseMemory && objGameTablesViewModel.MySeatNo > 0))
                {
                    // The menu opens only while the player action buttons are hidden and the
                    // slide-up panel is not already showing. Otherwise the tap is ignored without
                    // a message, so ShowBottomMenuAnimation is never started twice.
                    if (!PlayerActionButton.IsVisible)
                    {
                        if (!slideUp.IsVisible)
                        {
                            ShowBottomMenuAnimation(true);
                        }
                    }
                }
                else
                {
                    CustomToast.ShortMessage("Please sit on table first.");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gametable Gesture_PanUpdated" + ex.Message);
            }
        }

        
        /// <summary>
        /// Adds ten hidden 50x50 images at the grid centre, one per EmojiMoverSrc1 to
        /// EmojiMoverSrc10 binding. They stay invisible until other code sets IsVisible. This
        /// method has no try block, so an exception here reaches the caller.
        /// </summary>
        public void EmojiMover()
        {
            EmojiMover1 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            // Only the image source is bound. Visibility and position are left for other code to
            // change on each EmojiMover field.
            EmojiMover1.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc1"));
            Grid.SetRow(EmojiMover1, 0);
            Grid.SetRowSpan(EmojiMover1, 2);
            Grid.SetColumn(EmojiMover1, 0);
            MainGridLayout.Children.Add(EmojiMover1);

            EmojiMover2 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover2.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc2"));
            Grid.SetRow(EmojiMover2, 0);
            Grid.SetRowSpan(EmojiMover2, 2);
            Grid.SetColumn(EmojiMover2, 0);
            MainGridLayout.Children.Add(EmojiMover2);

            EmojiMover3 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover3.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc3"));
            Grid.SetRow(EmojiMover3, 0);
            Grid.SetRowSpan(EmojiMover3, 2);
            Grid.SetColumn(EmojiMover3, 0);
            MainGridLayout.Children.Add(EmojiMover3);

            EmojiMover4 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover4.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc4"));
            Grid.SetRow(EmojiMover4, 0);
            Grid.SetRowSpan(EmojiMover4, 2);
            Grid.SetColumn(EmojiMover4, 0);
            MainGridLayout.Children.Add(EmojiMover4);

            EmojiMover5 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover5.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc5"));
            Grid.SetRow(EmojiMover5, 0);
            Grid.SetRowSpan(EmojiMover5, 2);
            Grid.SetColumn(EmojiMover5, 0);
            MainGridLayout.Children.Add(EmojiMover5);

            EmojiMover6 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover6.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc6"));
            Grid.SetRow(EmojiMover6, 0);
            Grid.SetRowSpan(EmojiMover6, 2);
            Grid.SetColumn(EmojiMover6, 0);
            MainGridLayout.Children.Add(EmojiMover6);

            EmojiMover7 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover7.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc7"));
            Grid.SetRow(EmojiMover7, 0);
            Grid.SetRowSpan(EmojiMover7, 2);
            Grid.SetColumn(EmojiMover7, 0);
            MainGridLayout.Children.Add(EmojiMover7);

            EmojiMover8 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover8.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc8"));
            Grid.SetRow(EmojiMover8, 0);
            Grid.SetRowSpan(EmojiMover8, 2);
            Grid.SetColumn(EmojiMover8, 0);
            MainGridLayout.Children.Add(EmojiMover8);

            EmojiMover9 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover9.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc9"));
            Grid.SetRow(EmojiMover9, 0);
            Grid.SetRowSpan(EmojiMover9, 2);
            Grid.SetColumn(EmojiMover9, 0);
            MainGridLayout.Children.Add(EmojiMover9);

            EmojiMover10 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover10.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc10"));
            Grid.SetRow(EmojiMover10, 0);
            Grid.SetRowSpan(EmojiMover10, 2);
            Grid.SetColumn(EmojiMover10, 0);
            MainGridLayout.Children.Add(EmojiMover10);
        }

        #endregion Expands
        /// <summary>
        /// Creates the hidden bet panel in row 1, pinned to the bottom. It forwards ordinary button
        /// clicks to OnButtonClickEventNew and pot-bet clicks to OnPotBetButtonClick, passing the
        /// action type and amount unchanged.
        /// </summary>
        public void AddBetActionButtons()
        {
            PlayerBETActionButton = new CSTBetActionButtons
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            PlayerBETActionButton.OnButtonClickEvent += (string ActionType, double ActionValue) =>
            {
                OnButtonClickEventNew(ActionType, ActionValue);
            };
            PlayerBETActionButton.OnPotButtonClickEvent += (string ActionType, double ActionValue) =>
            {
                OnPotBetButtonClick(ActionType, ActionValue);
            };
            Grid.SetRow(PlayerBETActionButton, 1);
            Grid.SetColumn(PlayerBETActionButton, 0);
            MainGridLayout.Children.Add(PlayerBETActionButton);
        }

        /// <summary>
        /// The raise panel shares row 1, column 0 with the bet panel, so only their IsVisible
        /// values decide which one shows. Plain clicks go to the same OnButtonClickEventNew handler
        /// as the bet panel, while raise clicks go to OnRaiseButtonClick.
        /// </summary>
        public void AddRaiseActionButtons()
        {
            PlayerRAISEActionButton = new CSTRaiseActionButtons
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            PlayerRAISEActionButton.OnButtonClickEventNew += (string ActionType, double ActionValue) =>
            {
                OnButtonClickEventNew(ActionType, ActionValue);
            };
            PlayerRAISEActionButton.OnRaiseButtonClickEvent += (string ActionType, double ActionValue) =>
            {
                OnRaiseButtonClick(ActionType, ActionValue);
            };

            Grid.SetRow(PlayerRAISEActionButton, 1);
            Grid.SetColumn(PlayerRAISEActionButton, 0);
            MainGridLayout.Children.Add(PlayerRAISEActionButton);
        }

        /// <summary>
        /// Creates the bet bar, the main action buttons, the pre-play buttons and the action
        /// control, in that order. Because of this order, the action control drawn last sits above
        /// the other panels in row 1 when they overlap.
        /// </summary>
        public void AddActionButtons()
        {
            // The bet bar spans both rows and sits at the bottom right, lifted 37 scaled units. It
            // gets a small positive margin on Android and a -10 left margin on other platforms.
            BetBar = new CSTGameTableBetBarControl
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                TranslationY = Math.Round(App.DisplayScaleY * -37, 1),
                Margin = Device.RuntimePlatform == Device.Android ? new Thickness(2, 0, 0, 2) : new Thickness(-10, 0, 0, 0),
            };
            // The bet bar reports its value as a float with an action string, and both are handed
            // to BetBar_OnBetbarValueChange.
            BetBar.OnBetbarValueChange += (string Action, float Value) =>
            {
                BetBar_OnBetbarValueChange(Action, Value);
            };
            Grid.SetRow(BetBar, 0);
            Grid.SetRowSpan(BetBar, 2);
            Grid.SetColumn(BetBar, 0);
            MainGridLayout.Children.Add(BetBar);

            // This panel's IsVisible is also read by IconslideUpSettingsRecognizer_Tapped, so
            // while it shows the options menu cannot be opened.
            PlayerActionButton = new CSTActionButtons
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            PlayerActionButton.OnButtonClickEvent += (string ActionType, double ActionValue) =>
            {
                OnButtonClickEvent(ActionType, ActionValue);
            };


            Grid.SetRow(PlayerActionButton, 1);
            Grid.SetColumn(PlayerActionButton, 0);
            MainGridLayout.Children.Add(PlayerActionButton);

            // No event is wired to the pre-play panel here; it is only created hidden and placed
            // in row 1.
            PlayerPrePlayButton = new CSTPrePlayButton
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(PlayerPrePlayButton, 1);
            Grid.SetColumn(PlayerPrePlayButton, 0);
            MainGridLayout.Children.Add(PlayerPrePlayButton);

            // Unlike the other panels, the action control is not created hidden, so it shows as
            // soon as it is added.
            ActionControl = new CSTActionControl
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            ActionControl.OnButtonClickEvent += (string ActionType, double ActionValue) =>
            {
                ActionControl_OnButtonClickEvent(ActionType, ActionValue);
            };
            Grid.SetRow(ActionControl, 1);
            Grid.SetColumn(ActionControl, 0);
            MainGridLayout.Children.Add(ActionControl);
            // Takes the page's IsTourney value at the moment this runs. Because the value is
            // assigned rather than bound, it is not updated here if the page's flag changes later.
            ActionControl.IsTourney = IsTourney;
        }
        #endregion CST
    }
}
