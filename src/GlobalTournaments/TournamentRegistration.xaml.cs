/*
 * Builds the tournament registration popup entirely in code: a full-size outer grid centres a
 * content grid (94% of the width, 60% of the height), and that grid holds a header, a "Buy
 * In"/"Available" column header row, four payment rows (cash, tourney chips, VIP points, tickets),
 * a ticket picker, three buttons and a note. Buy-in and ticket labels bind to the page's
 * BindingContext, while balances bind to App.objMainUserViewModel. Static helpers position each
 * control in a grid cell and wire its tap handler.
 */
using System;
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using MisaZa.ViewModels.Lobby;
using MisaZa.Views.ActionButton;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentRegistration : PopupPage
    {
        /// <summary>
        /// With both scales at 1, the content keeps its size while animating in and out. Background
        /// taps never close the popup.
        /// </summary>
        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true
            };

            var rootLayout = new RelativeLayout();

            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Width));
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });

            var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(contentGrid, 1);
            Grid.SetColumn(contentGrid, 1);
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 9);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 5);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            contentGrid.Children.Add(backgroundImage);

            var headerImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(headerImage, 0);
            Grid.SetColumn(headerImage, 0);
            Grid.SetColumnSpan(headerImage, 5);
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            contentGrid.Children.Add(headerImage);

            TournamentFeesLbl = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#B9B9B9"),
                Text = Translate("TournamentFeesLbl"),
                FontSize = 17
            };
            Grid.SetRow(TournamentFeesLbl, 0);
            Grid.SetColumn(TournamentFeesLbl, 1);
            Grid.SetColumnSpan(TournamentFeesLbl, 3);
            contentGrid.Children.Add(TournamentFeesLbl);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            Grid.SetRow(ImgClosePopup, 0);
            Grid.SetColumn(ImgClosePopup, 3);
            Grid.SetColumnSpan(ImgClosePopup, 2);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(ImgClosePopup, OnBtnClosePopup);
            contentGrid.Children.Add(ImgClosePopup);

            lblTbuyIn = CreateHeaderLabel(2, "Buy In");
            contentGrid.Children.Add(lblTbuyIn);

            lblTAvailable = CreateHeaderLabel(3, "Available");
            contentGrid.Children.Add(lblTAvailable);

            PopupBG = new Image
            {
                Source = "TourneyRegistrationBG",
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(PopupBG, 2);
            Grid.SetRowSpan(PopupBG, 4);
            Grid.SetColumn(PopupBG, 1);
            Grid.SetColumnSpan(PopupBG, 3);
            contentGrid.Children.Add(PopupBG);

            PayCashBtn1 = CreateRadioImage(2, "RadioBtn1", 1, OnPayCash);
            contentGrid.Children.Add(PayCashBtn1);
            PayCashBtn2 = CreateRadioImage(2, "RadioBtn2", 0, OnPayCash);
            contentGrid.Children.Add(PayCashBtn2);
            LblPayCash = CreateOptionLabel(2, "LblPayCash", OnPayCash);
            contentGrid.Children.Add(LblPayCash);
            contentGrid.Children.Add(CreateValueLabel(2, 2, new Binding("BuyIn")));
            contentGrid.Children.Add(CreateValueLabel(2, 3, new Binding("PlayerChipDisplay", source: App.objMainUserViewModel)));

            TourneyChipsBtn1 = CreateRadioImage(3, "RadioBtn1", 1, OnPayTourneyChips);
            contentGrid.Children.Add(TourneyChipsBtn1);
            TourneyChipsBtn2 = CreateRadioImage(3, "RadioBtn2", 0, OnPayTourneyChips);
            contentGrid.Children.Add(TourneyChipsBtn2);
            LblTournyChips = CreateOptionLabel(3, "LblTournyChips", OnPayTourneyChips);
            contentGrid.Children.Add(LblTournyChips);
            contentGrid.Children.Add(CreateValueLabel(3, 2, new Binding("TourneyChips")));
            contentGrid.Children.Add(CreateValueLabel(3, 3, new Binding("PlayerTourneyChips", source: App.objMainUserViewModel)));

            VIPPointsBtn1 = CreateRadioImage(4, "RadioBtn1", 1, OnPayVIPPoints);
            contentGrid.Children.Add(VIPPointsBtn1);
            VIPPointsBtn2 = CreateRadioImage(4, "RadioBtn2", 0, OnPayVIPPoints);
            contentGrid.Children.Add(VIPPointsBtn2);
            LblVIPPoints = CreateOptionLabel(4, "lblVIPPoints", OnPayVIPPoints);
            contentGrid.Children.Add(LblVIPPoints);
            contentGrid.Children.Add(CreateValueLabel(4, 2, new Binding("VipPoints")));
            contentGrid.Children.Add(CreateValueLabel(4, 3, new Binding("VIPChips", source: App.objMainUserViewModel)));

            UseTicketsBtn1 = CreateRadioImage(5, "RadioBtn1", 1, OnUseTickets);
            contentGrid.Children.Add(UseTicketsBtn1);
            UseTicketsBtn2 = CreateRadioImage(5, "RadioBtn2", 0, OnUseTickets);
            contentGrid.Children.Add(UseTicketsBtn2);
            LblUseTickets = CreateOptionLabel(5, "LblUseTickets", OnUseTickets);
            contentGrid.Children.Add(LblUseTickets);

            PicketBtn = new BoxView
            {
                IsVisible = false,
                WidthRequest = 200,
                HeightRequest = 28,
                BackgroundColor = Color.FromHex("#171717"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 15, 0)
            };
            Grid.SetRow(PicketBtn, 5);
            Grid.SetColumn(PicketBtn, 2);
            Grid.SetColumnSpan(PicketBtn, 2);
            AddTap(PicketBtn, OnTapSelectTicket);
            contentGrid.Children.Add(PicketBtn);

            LblTicketName = new Label();
            Grid.SetRow(LblTicketName, 5);
            Grid.SetColumn(LblTicketName, 2);
            Grid.SetColumnSpan(LblTicketName, 2);
            LblTicketName.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblTicketName.SetBinding(Label.TextProperty, new Binding("TicketName"));
            LblTicketName.FontSize = 12;
            LblTicketName.HorizontalOptions = LayoutOptions.StartAndExpand;
            LblTicketName.VerticalOptions = LayoutOptions.Center;
            LblTicketName.Margin = new Thickness(15, 2, 0, 0);
            AddTap(LblTicketName, OnTapSelectTicket);
            contentGrid.Children.Add(LblTicketName);

            IconSort = new Image
            {
                Source = "icon_sort",
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 13,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(-15, 0, 15, 0)
            };
            Grid.SetRow(IconSort, 5);
            Grid.SetColumn(IconSort, 3);
            AddTap(IconSort, OnTapSelectTicket);
            contentGrid.Children.Add(IconSort);

            TicketPicker = new Picker
            {
                IsVisible = false,
                TextColor = Color.FromHex("#C1BFBF"),
                Title = "Choose Ticket",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(TicketPicker, 3);
            Grid.SetRowSpan(TicketPicker, 3);
            Grid.SetColumn(TicketPicker, 2);
            Grid.SetColumnSpan(TicketPicker, 2);
            TicketPicker.SelectedIndexChanged += TicketPicker_SelectedIndexChanged;
            contentGrid.Children.Add(TicketPicker);

            BtnDeposit = CreateSubmitButton(1, 1, LayoutOptions.Start, "BtnBlank_3", "lblDeposit");
            BtnDeposit.Completed += OnBtnDepositClick;
            contentGrid.Children.Add(BtnDeposit);

            BtnCancel = CreateSubmitButton(1, 2, LayoutOptions.End, "Btn_Blank6", "LblCancel");
            BtnCancel.Completed += OnBtnCancel;
            contentGrid.Children.Add(BtnCancel);

            BtnOk = CreateSubmitButton(3, 1, LayoutOptions.End, "Btn_Blank6", "lblOK");
            BtnOk.Completed += OnOK;
            contentGrid.Children.Add(BtnOk);

            Bx_Note = new BoxView
            {
                WidthRequest = 127,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("#171717")
            };
            Grid.SetRow(Bx_Note, 7);
            Grid.SetColumn(Bx_Note, 1);
            Grid.SetColumnSpan(Bx_Note, 3);
            contentGrid.Children.Add(Bx_Note);

            LblAvailableTicket = new Label();
            Grid.SetRow(LblAvailableTicket, 7);
            Grid.SetColumn(LblAvailableTicket, 1);
            Grid.SetColumnSpan(LblAvailableTicket, 3);
            LblAvailableTicket.SetBinding(Label.TextProperty, new Binding("RegisterTicketNote"));
            LblAvailableTicket.TextColor = Color.FromHex("#FFCE00");
            LblAvailableTicket.FontSize = 12;
            LblAvailableTicket.HorizontalOptions = LayoutOptions.CenterAndExpand;
            LblAvailableTicket.VerticalOptions = LayoutOptions.CenterAndExpand;
            LblAvailableTicket.Margin = new Thickness(5, 0, 5, 0);
            contentGrid.Children.Add(LblAvailableTicket);

            outerGrid.Children.Add(contentGrid);
            ((System.Collections.Generic.ICollection<View>)rootLayout.Children).Add(outerGrid);
            Content = rootLayout;
        }

        private static string Translate(string key)
        {
            // Runs the translation markup extension outside XAML with a null service provider and
            // casts the result to string.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Each call adds a new recognizer, so calling it twice on one view fires the handler twice
        /// per tap.
        /// </summary>
        private static void AddTap(View view, EventHandler tapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            view.GestureRecognizers.Add(tap);
        }

        private static Label CreateHeaderLabel(int column, string text)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = text,
                FontSize = 12
            };
            Grid.SetRow(label, 1);
            // Column 2 heads the required amounts and column 3 heads the player's balances,
            // matching CreateValueLabel's columns.
            Grid.SetColumn(label, column);
            return label;
        }

        /// <summary>
        /// Each payment row stacks two of these in column 1: the opacity-1 image shows and the
        /// opacity-0 one is hidden. Both start disabled and route taps to the same handler.
        /// </summary>
        private static Image CreateRadioImage(int row, string source, double opacity, EventHandler tapped)
        {
            var image = new Image
            {
                IsEnabled = false,
                Source = source,
                Opacity = opacity,
                Margin = new Thickness(5, 0, -5, 0),
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(image, row);
            Grid.SetColumn(image, 1);
            AddTap(image, tapped);
            return image;
        }

        /// <summary>
        /// The 35 left margin clears the 20-wide radio image sharing column 1.
        /// </summary>
        private static Label CreateOptionLabel(int row, string key, EventHandler tapped)
        {
            var label = new Label
            {
                IsEnabled = false,
                Text = Translate(key),
                TextColor = Color.FromHex("#C1BFBF"),
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(35, 0, 0, 0)
            };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            AddTap(label, tapped);
            return label;
        }

        /// <summary>
        /// Bindings without a source resolve against the page's BindingContext.
        /// </summary>
        private static Label CreateValueLabel(int row, int column, Binding binding)
        {
            var label = new Label { LineBreakMode = LineBreakMode.NoWrap };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, binding);
            label.FontSize = 12;
            label.TextColor = Color.FromHex("#38F5FF");
            label.VerticalOptions = LayoutOptions.Center;
            label.HorizontalOptions = LayoutOptions.Center;
            return label;
        }

        private static SubmitImage CreateSubmitButton(int column, int columnSpan, LayoutOptions horizontalOptions, string source, string key)
        {
            var button = new SubmitImage();
            Grid.SetRow(button, 6);
            Grid.SetColumn(button, column);
            // The default span is already 1, so only wider spans need setting.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(button, columnSpan);
            }
            button.VerticalOptions = LayoutOptions.Center;
            button.HorizontalOptions = horizontalOptions;
            button.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile(source));
            button.LabelText = Translate(key);
            button.WidthRequest = 100;
            button.HeightRequest = 45;
            button.SetValue(SubmitImage.RegularScaleProperty, 1d);
            // While pressed, the button draws at 90% of its regular size.
            button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            return button;
        }
    }
}
