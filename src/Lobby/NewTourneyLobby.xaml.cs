/*
 * Builds the tournament lobby page in code: a background, a tab bar of paired off/on images, two
 * alternative tourney lists, a busy indicator, overlays and menus, all in one grid. Controls bind
 * to the binding context's Items, IsBusy, IsRefreshing, RefreshCommand and
 * IsVisibleGestureAnimation.
 */
using DLToolkit.Forms.Controls;
using Plugin.CurrentActivity;
using MisaZa.LanguageHelpers;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        private NewTourneyLobby ContentPageLobby;
        private Grid MainGrid;
        private Image GameMenuBG;
        private Image BtnAllGames;
        private Image BtnAllGames_Over;
        private Image BtnTexas;
        private Image BtnTexas_Over;
        private Image BtnOmaha;
        private Image BtnOmaha_Over;
        private Image BtnFilter;
        /// <summary>
        /// Single-column list shown at start.
        /// </summary>
        private ListView TourneyList1;
        /// <summary>
        /// Two-column flow list in the same grid cell, hidden at start.
        /// </summary>
        private FlowListView TourneyList2;
        private ActivityIndicator ActPageLoder;
        private BoxView FrameTourn;
        private Image ImgNoDataFound;
        private MisaZa.Views.Menu.TourneyFilters TourneyFilterOption;
        private MisaZa.Views.Menu.MenuOption MenuOption;
        private MisaZa.Views.IPhone.IPhoneMenuOption IPhoneMenuOption;
        private NativeLabel lblGeastureLable;
        private Image IconSwipeDownGesture;

        /// <summary>
        /// Names registered at the end let XAML-style lookups find each field-backed control.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            void RegisterName(string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            void AddToGrid(Grid grid, View view, int row, int column, int rowSpan = 1, int columnSpan = 1)
            {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                Grid.SetRowSpan(view, rowSpan);
                Grid.SetColumnSpan(view, columnSpan);
                grid.Children.Add(view);
            }

            Image CreateTabImage(string source, double opacity, int column, EventHandler tapped)
            {
                var image = new Image
                {
                    Source = source,
                    Opacity = opacity,
                    Aspect = Aspect.Fill,
                    Margin = new Thickness(2),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, column);
                var tap = new TapGestureRecognizer();
                tap.Tapped += tapped;
                image.GestureRecognizers.Add(tap);
                return image;
            }

            ContentPageLobby = this;

            Resources = new ResourceDictionary
            {
                { "TourneyNameColor", new GameLobbyColorConverter() },
                { "AssignStarImage", new VIPStarImgConverter() },
                { "AssignRImage", new ConvertTourmentRImage() },
                { "UTCTimeConverter", new UTCDateTimeToDeviceDateTimeConverterClubMTT() },
                { "AssignLate", new ConvertTourmentLateImage() },
                { "SetTourneyHeaderImage", new TourneyListHeaderImageFromURL() },
                { "InverseBoolConverter", new TournamentsStatusConverterTournament() },
                { "StartTimeVisibility", new StartTimeVisibility() }
            };

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = Color.Black;
            ControlTemplate = (ControlTemplate)Application.Current.Resources["NavigationBarTemplate"];

            var rootLayout = new MR.Gestures.RelativeLayout();
            rootLayout.Rotated += Cell_Rotated;

            MainGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            var backgroundTap = new TapGestureRecognizer();
            backgroundTap.Tapped += OnImageBGTap;
            MainGrid.GestureRecognizers.Add(backgroundTap);
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4.5, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80, GridUnitType.Star) });

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            backgroundImage.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.HomeLobbyBG });
            RelativeLayout.SetWidthConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Height));
            AddToGrid(MainGrid, backgroundImage, 0, 0, rowSpan: 4, columnSpan: 3);

            var tabGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            for (int index = 0; index < 5; index++)
            {
                tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            }
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            tabGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });

            GameMenuBG = new Image
            {
                Source = "Menubarbg",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.Fill
            };
            Grid.SetColumn(GameMenuBG, 0);
            Grid.SetColumnSpan(GameMenuBG, 6);
            tabGrid.Children.Add(GameMenuBG);

            BtnAllGames = CreateTabImage("GameLobbyBtnAllOff", 0, 0, OnAllTab_Tapped);
            tabGrid.Children.Add(BtnAllGames);
            BtnAllGames_Over = CreateTabImage("GameLobbyBtnAllOn", 1, 0, OnAllTab_Tapped);
            tabGrid.Children.Add(BtnAllGames_Over);
            BtnTexas = CreateTabImage("GameLobbyBtnTexasOff", 1, 1, OnBtnTexasTab_Tapped);
            tabGrid.Children.Add(BtnTexas);
            BtnTexas_Over = CreateTabImage("GameLobbyBtnTexasOn", 0, 1, OnBtnTexasTab_Tapped);
            tabGrid.Children.Add(BtnTexas_Over);
            BtnOmaha = CreateTabImage("GameLobbyBtnPLOOff", 1, 2, OnBtnOmahaTab_Tapped);
            tabGrid.Children.Add(BtnOmaha);
            BtnOmaha_Over = CreateTabImage("GameLobbyBtnPLOOn", 0, 2, OnBtnOmahaTab_Tapped);
            tabGrid.Children.Add(BtnOmaha_Over);

            BtnFilter = new Image
            {
                Source = "GameLobbyBtnFilter",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.Fill,
                HeightRequest = 20,
                WidthRequest = 20
            };
            var filterTap = new TapGestureRecognizer();
            filterTap.Tapped += OnBtnTourneyFilter_Tapped;
            BtnFilter.GestureRecognizers.Add(filterTap);
            AddToGrid(tabGrid, BtnFilter, 0, 5);

            AddToGrid(MainGrid, tabGrid, 1, 0, columnSpan: 3);

            TourneyList1 = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                BackgroundColor = Color.Transparent,
                IsVisible = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.Transparent,
                HasUnevenRows = true,
                Margin = new Thickness(2, 10, 2, 0),
                ItemTemplate = new DataTemplate(LoadTourneyListTemplate)
            };
            TourneyList1.SetBinding(ListView.ItemsSourceProperty, "Items");
            TourneyList1.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            TourneyList1.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            TourneyList1.ItemTapped += Handle_ItemTapped;
            AddToGrid(MainGrid, TourneyList1, 2, 0, columnSpan: 3);

            TourneyList2 = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                FlowColumnCount = 2,
                IsPullToRefreshEnabled = true,
                FlowColumnTemplate = new DataTemplate(LoadTourneyFlowTemplate)
            };
            TourneyList2.FlowItemTapped += Handle_ItemTapped;
            TourneyList2.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            TourneyList2.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            AddToGrid(MainGrid, TourneyList2, 2, 0, columnSpan: 3);

            ActPageLoder = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            ActPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            ActPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            AddToGrid(MainGrid, ActPageLoder, 0, 0, rowSpan: 3, columnSpan: 3);

            FrameTourn = new BoxView
            {
                IsVisible = false,
                BackgroundColor = Color.FromRgba(7, 8, 10, 153)
            };
            AddToGrid(MainGrid, FrameTourn, 0, 0, rowSpan: 4, columnSpan: 3);

            ImgNoDataFound = new Image
            {
                Source = "NoDataFound",
                IsVisible = false,
                WidthRequest = 336,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            AddToGrid(MainGrid, ImgNoDataFound, 2, 0, columnSpan: 3);

            TourneyFilterOption = new MisaZa.Views.Menu.TourneyFilters
            {
                HeightRequest = 700,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false,
                Margin = new Thickness(0, -10, 0, 10)
            };
            TourneyFilterOption.ItemClicked_Reset += ItemClicked_Reset;
            AddToGrid(MainGrid, TourneyFilterOption, 2, 1, columnSpan: 2);

            MenuOption = new MisaZa.Views.Menu.MenuOption
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 50),
                IsVisible = false
            };
            MenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            AddToGrid(MainGrid, MenuOption, 0, 0, rowSpan: 3, columnSpan: 2);

            IPhoneMenuOption = new MisaZa.Views.IPhone.IPhoneMenuOption
            {
                HeightRequest = 100,
                WidthRequest = 650,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            IPhoneMenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            AddToGrid(MainGrid, IPhoneMenuOption, 0, 0, rowSpan: 3, columnSpan: 2);

            lblGeastureLable = new NativeLabel
            {
                Text = "Drag down to change view",
                TextColor = Color.White,
                FontSize = 15,
                Margin = new Thickness(0, -150, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblGeastureLable.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleGestureAnimation");
            AddToGrid(MainGrid, lblGeastureLable, 2, 0, columnSpan: 3);

            IconSwipeDownGesture = new Image
            {
                Source = "Navigator_DragDown.png",
                WidthRequest = 120,
                HeightRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            IconSwipeDownGesture.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleGestureAnimation");
            AddToGrid(MainGrid, IconSwipeDownGesture, 2, 0, columnSpan: 3);

            RegisterName("ContentPageLobby", ContentPageLobby);
            RegisterName("MainGrid", MainGrid);
            RegisterName("GameMenuBG", GameMenuBG);
            RegisterName("BtnAllGames", BtnAllGames);
            RegisterName("BtnAllGames_Over", BtnAllGames_Over);
            RegisterName("BtnTexas", BtnTexas);
            RegisterName("BtnTexas_Over", BtnTexas_Over);
            RegisterName("BtnOmaha", BtnOmaha);
            RegisterName("BtnOmaha_Over", BtnOmaha_Over);
            RegisterName("BtnFilter", BtnFilter);
            RegisterName("TourneyList1", TourneyList1);
            RegisterName("TourneyList2", TourneyList2);
            RegisterName("ActPageLoder", ActPageLoder);
            RegisterName("FrameTourn", FrameTourn);
            RegisterName("ImgNoDataFound", ImgNoDataFound);
            RegisterName("TourneyFilterOption", TourneyFilterOption);
            RegisterName("MenuOption", MenuOption);
            RegisterName("IPhoneMenuOption", IPhoneMenuOption);
            RegisterName("lblGeastureLable", lblGeastureLable);
            RegisterName("IconSwipeDownGesture", IconSwipeDownGesture);

            rootLayout.Children.Add(MainGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = rootLayout;
        }
    }
}
