/*
 * Builds, in code, a popup that filters and lists recorded hands. It has a left panel with a date
 * range, a game type, won/lost/all toggles, a search button and a hand list, plus a transparent
 * right strip that closes it. Every handler takes the view model from the hand list's
 * BindingContext as ViewHandListViewModel and forwards taps to its commands or properties. A
 * single calendar serves both dates: ShowCalendarForDate rewires its DateClicked handler before
 * showing it. OnAppearing wires the view model's calendar events and game type list, and
 * OnDisappearing undoes that and hides the overlays.
 */
using System;
using System.Runtime;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using MisaZa.Helpers;
using Xamarin.Forms;
using Xamarin.Essentials;
using XamForms.Controls;
using Rg.Plugins.Popup.Pages;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using System.Net.Http;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    using RoundedBoxView = global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

    public partial class SelectHandForVisualizer : PopupPage
    {

        #region Controls
        Label lblFromDate;
        Label lblToDate;
        Label lblGameType;
        Views.ActionButton.SubmitImage btnSearch;
        ListView HandDetailList;
        Views.Menu.GameTypeList ObjGameTypeList;
        Calendar CalendarCtrl;
        ActivityIndicator ActPageLoder;
        BoxView blurryViewplu, btnStartDate, btnToDate;
        Image onShowMyWonHands, onShowMyLostHands, onShowAllHands;
        #endregion

        #region Binding Properties
        /// <summary>
        /// Day the shared calendar preselects; copied from V_StartDate or V_EndDate, and kept from
        /// the last opening for any other date type.
        /// </summary>
        DateTime objCurrentDate;
        #endregion

        #region Constructor
        public SelectHandForVisualizer()
        {
            // Build errors are discarded; the page then has no Content, since Content is assigned
            // only as the last step of InitializeComponent.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        /// <summary>
        /// Resources is assigned first because the row template looks up BigNumberToKMBConverter
        /// from it each time a row is built. The root grid splits 80/20 between the panel and the
        /// tap-to-close strip. The filter grid rows (6,6,6,8,5,69 star) hold the dates, game type,
        /// toggles, search, list header and list. The game type list and calendar are added last
        /// and span the lower rows, so they draw over the list while visible.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                {"HHFaceCards",new HandVisualizerWinCards() },
                {"HHFaceCardsVisibility",new HandVisualizerWinCardsVisibility() },
                {"BigNumberToKMBConverter", new BigNumberToKMBConverter() }
            };
            this.SetValue(PopupPage.HasKeyboardOffsetProperty, false);
            Rg.Plugins.Popup.Animations.ScaleAnimation scaleAnimation = new Rg.Plugins.Popup.Animations.ScaleAnimation();
            scaleAnimation.PositionIn = MoveAnimationOptions.Left;
            scaleAnimation.PositionOut = MoveAnimationOptions.Left;
            scaleAnimation.ScaleIn = 1;
            scaleAnimation.ScaleOut = 1;
            scaleAnimation.DurationIn = (uint)new Rg.Plugins.Popup.Converters.TypeConverters.UintTypeConverter().ConvertFromInvariantString("200");
            scaleAnimation.DurationOut = (uint)new Rg.Plugins.Popup.Converters.TypeConverters.UintTypeConverter().ConvertFromInvariantString("200");
            scaleAnimation.EasingIn = (Easing)new Rg.Plugins.Popup.Converters.TypeConverters.EasingTypeConverter().ConvertFromInvariantString("CubicIn");
            scaleAnimation.EasingOut = (Easing)new Rg.Plugins.Popup.Converters.TypeConverters.EasingTypeConverter().ConvertFromInvariantString("SinIn");
            scaleAnimation.HasBackgroundAnimation = true;
            this.SetValue(PopupPage.AnimationProperty, scaleAnimation);
            RelativeLayout layout = new RelativeLayout();
            Grid mainLayoutGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            mainLayoutGrid.SetValue(RelativeLayout.HeightConstraintProperty, Constraint.RelativeToParent(p => p.Height));
            mainLayoutGrid.SetValue(RelativeLayout.WidthConstraintProperty, Constraint.RelativeToParent(p => p.Width));
            mainLayoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("80*") });
            mainLayoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*") });
            mainLayoutGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("100*") });
            blurryViewplu = new BoxView();
            TapGestureRecognizer BtnClosePopup = new TapGestureRecognizer();
            BtnClosePopup.Tapped += OnBtnClosePopup;
            blurryViewplu.GestureRecognizers.Add(BtnClosePopup);
            blurryViewplu.SetValue(Grid.RowProperty, 0);
            blurryViewplu.SetValue(Grid.ColumnProperty, 1);
            blurryViewplu.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            blurryViewplu.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            blurryViewplu.SetValue(BackgroundColorProperty, Color.Transparent);
            blurryViewplu.SetValue(BoxView.CornerRadiusProperty, new CornerRadiusTypeConverter().ConvertFromInvariantString("0"));
            mainLayoutGrid.Children.Add(blurryViewplu);
            RoundedBoxView objRoundBoxViewPop = new RoundedBoxView
            {
                TranslationX = 0,
            };
            objRoundBoxViewPop.SetValue(Grid.RowProperty, 0);
            objRoundBoxViewPop.SetValue(Grid.ColumnProperty, 0);
            objRoundBoxViewPop.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            objRoundBoxViewPop.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            objRoundBoxViewPop.SetValue(RoundedBoxView.BackgroundColorProperty, Color.FromHex("#1D1D1D"));
            objRoundBoxViewPop.SetValue(RoundedBoxView.CornerRadiusProperty, 0d);
            objRoundBoxViewPop.SetValue(RoundedBoxView.BorderColorProperty, Color.Transparent);
            objRoundBoxViewPop.SetValue(RoundedBoxView.BorderThicknessProperty, 0);
            mainLayoutGrid.Children.Add(objRoundBoxViewPop);
            Grid HistorypopupGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            HistorypopupGrid.SetValue(Grid.RowProperty, 0);
            HistorypopupGrid.SetValue(Grid.ColumnProperty, 0);
            HistorypopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("6*") });
            HistorypopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("94*") });
            HistorypopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("100*") });
            RoundedBoxView HistoryPopupHeaderBg = new RoundedBoxView
            {
                TranslationX = 0,
            };
            HistoryPopupHeaderBg.SetValue(Grid.RowProperty, 0);
            HistoryPopupHeaderBg.SetValue(Grid.ColumnProperty, 0);
            HistoryPopupHeaderBg.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            HistoryPopupHeaderBg.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            HistoryPopupHeaderBg.SetValue(RoundedBoxView.BackgroundColorProperty, Color.FromHex("#111111"));
            HistoryPopupHeaderBg.SetValue(RoundedBoxView.CornerRadiusProperty, 0d);
            HistoryPopupHeaderBg.SetValue(RoundedBoxView.BorderColorProperty, Color.Transparent);
            HistoryPopupHeaderBg.SetValue(RoundedBoxView.BorderThicknessProperty, 0);
            HistorypopupGrid.Children.Add(HistoryPopupHeaderBg);
            Label HistoryPopupHeader = new Label
            {
                Text = "HAND REPLAYER",
                TextColor = Color.White,
                FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("19"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            HistoryPopupHeader.SetValue(Grid.RowProperty, 0);
            HistoryPopupHeader.SetValue(Grid.ColumnProperty, 0);
            HistorypopupGrid.Children.Add(HistoryPopupHeader);
            mainLayoutGrid.Children.Add(HistorypopupGrid);
            Grid FilterGridpopupGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            FilterGridpopupGrid.SetValue(Grid.RowProperty, 1);
            FilterGridpopupGrid.SetValue(Grid.ColumnProperty, 0);
            FilterGridpopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("3*") });
            FilterGridpopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("24*") });
            FilterGridpopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("23*") });
            FilterGridpopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("23*") });
            FilterGridpopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("24*") });
            FilterGridpopupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("3*") });
            FilterGridpopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("6*") });
            FilterGridpopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("6*") });
            FilterGridpopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("6*") });
            FilterGridpopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("8*") });
            FilterGridpopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*") });
            FilterGridpopupGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("69*") });
            Image startDateImageView = new Image
            {
                Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("VisualizerDateBg.png"),
                HeightRequest = 33,
                WidthRequest = 127,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(3, 0, -3, 0)
            };
            startDateImageView.SetValue(Grid.RowProperty, 0);
            startDateImageView.SetValue(Grid.ColumnProperty, 1);
            startDateImageView.SetValue(Grid.ColumnSpanProperty, 2);
            FilterGridpopupGrid.Children.Add(startDateImageView);
            lblFromDate = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                Margin = new Thickness(15, 0, 0, 0)
            };
            lblFromDate.SetBinding(Label.TextProperty, "V_StartDate");
            lblFromDate.SetValue(Grid.RowProperty, 0);
            lblFromDate.SetValue(Grid.ColumnProperty, 1);
            lblFromDate.SetValue(Grid.ColumnSpanProperty, 2);
            FilterGridpopupGrid.Children.Add(lblFromDate);
            Label lblTo = new Label
            {
                Text = "To",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
            };
            lblTo.SetValue(Grid.RowProperty, 0);
            lblTo.SetValue(Grid.ColumnProperty, 0);
            lblTo.SetValue(Grid.ColumnSpanProperty, 6);
            FilterGridpopupGrid.Children.Add(lblTo);
            Image EndDateImageView = new Image
            {
                Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("VisualizerDateBg.png"),
                HeightRequest = 33,
                WidthRequest = 127,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(-3, 0, 3, 0)
            };
            EndDateImageView.SetValue(Grid.RowProperty, 0);
            EndDateImageView.SetValue(Grid.ColumnProperty, 3);
            EndDateImageView.SetValue(Grid.ColumnSpanProperty, 2);
            FilterGridpopupGrid.Children.Add(EndDateImageView);
            lblToDate = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                Margin = new Thickness(-3, 0, 3, 0)
            };
            lblToDate.SetBinding(Label.TextProperty, "V_EndDate");
            lblToDate.SetValue(Grid.RowProperty, 0);
            lblToDate.SetValue(Grid.ColumnProperty, 3);
            lblToDate.SetValue(Grid.ColumnSpanProperty, 2);
            FilterGridpopupGrid.Children.Add(lblToDate);
            btnStartDate = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            btnStartDate.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer onOpenCalender = new TapGestureRecognizer();
            onOpenCalender.Tapped += OnShowCalendar;
            btnStartDate.GestureRecognizers.Add(onOpenCalender);
            btnStartDate.SetValue(Grid.RowProperty, 0);
            btnStartDate.SetValue(Grid.ColumnProperty, 0);
            btnStartDate.SetValue(Grid.ColumnSpanProperty, 3);
            FilterGridpopupGrid.Children.Add(btnStartDate);
            btnToDate = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            btnToDate.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer onOpenCalenderend = new TapGestureRecognizer();
            onOpenCalenderend.Tapped += OnShowCalendarForEndDate;
            btnToDate.GestureRecognizers.Add(onOpenCalenderend);
            btnToDate.SetValue(Grid.RowProperty, 0);
            btnToDate.SetValue(Grid.ColumnProperty, 3);
            btnToDate.SetValue(Grid.ColumnSpanProperty, 3);
            FilterGridpopupGrid.Children.Add(btnToDate);
            Image onGameTypeListImageView = new Image
            {
                Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("VisualizerCmbBg.png"),
                WidthRequest = 420,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
            };
            onGameTypeListImageView.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer onOpenGameTypeList = new TapGestureRecognizer();
            onOpenGameTypeList.Tapped += OnShowGameTypeList;
            onGameTypeListImageView.GestureRecognizers.Add(onOpenGameTypeList);
            onGameTypeListImageView.SetValue(Grid.RowProperty, 1);
            onGameTypeListImageView.SetValue(Grid.ColumnProperty, 1);
            onGameTypeListImageView.SetValue(Grid.ColumnSpanProperty, 4);
            FilterGridpopupGrid.Children.Add(onGameTypeListImageView);
            lblGameType = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
            };
            lblGameType.SetBinding(Label.TextProperty, "SelectedGameName");
            lblGameType.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer onOpenGameTypeListFromLabel = new TapGestureRecognizer();
            onOpenGameTypeListFromLabel.Tapped += OnShowGameTypeList;
            lblGameType.GestureRecognizers.Add(onOpenGameTypeListFromLabel);
            lblGameType.SetValue(Grid.RowProperty, 1);
            lblGameType.SetValue(Grid.ColumnProperty, 1);
            lblGameType.SetValue(Grid.ColumnSpanProperty, 4);
            FilterGridpopupGrid.Children.Add(lblGameType);
            Grid btnMyWonLostAll = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            btnMyWonLostAll.SetValue(Grid.RowProperty, 2);
            btnMyWonLostAll.SetValue(Grid.ColumnProperty, 1);
            btnMyWonLostAll.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0));
            btnMyWonLostAll.SetValue(Grid.ColumnSpanProperty, 4);
            btnMyWonLostAll.SetValue(Grid.RowSpacingProperty, 0.0);
            btnMyWonLostAll.SetValue(Grid.ColumnSpacingProperty, 0.0);
            btnMyWonLostAll.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            btnMyWonLostAll.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            btnMyWonLostAll.SetValue(View.MarginProperty, new Thickness(0, 2, 0, -2));
            btnMyWonLostAll.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("33.33*") });
            btnMyWonLostAll.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("33.33*") });
            btnMyWonLostAll.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("33.33*") });
            btnMyWonLostAll.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("100*") });
            onShowMyWonHands = new Image
            {
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            onShowMyWonHands.SetBinding(Image.SourceProperty, "MyWonHandImageSource");
            onShowMyWonHands.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer onOpenMyWonHandsTap = new TapGestureRecognizer();
            onOpenMyWonHandsTap.Tapped += OnWonHandsTap;
            onShowMyWonHands.GestureRecognizers.Add(onOpenMyWonHandsTap);
            onShowMyWonHands.SetValue(Grid.RowProperty, 0);
            onShowMyWonHands.SetValue(Grid.ColumnProperty, 0);
            btnMyWonLostAll.Children.Add(onShowMyWonHands);
            onShowMyLostHands = new Image
            {
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            onShowMyLostHands.SetBinding(Image.SourceProperty, "MyLostHandImageSource");
            onShowMyLostHands.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer OnOpenMyLostHandsTap = new TapGestureRecognizer();
            OnOpenMyLostHandsTap.Tapped += OnLostHandsTap;
            onShowMyLostHands.GestureRecognizers.Add(OnOpenMyLostHandsTap);
            onShowMyLostHands.SetValue(Grid.RowProperty, 0);
            onShowMyLostHands.SetValue(Grid.ColumnProperty, 1);
            btnMyWonLostAll.Children.Add(onShowMyLostHands);
            onShowAllHands = new Image
            {
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            onShowAllHands.SetBinding(Image.SourceProperty, "AllHandsImageSource");
            onShowAllHands.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            TapGestureRecognizer onOpenAllHandsTap = new TapGestureRecognizer();
            onOpenAllHandsTap.Tapped += OnAllHandsTap;
            onShowAllHands.GestureRecognizers.Add(onOpenAllHandsTap);
            onShowAllHands.SetValue(Grid.RowProperty, 0);
            onShowAllHands.SetValue(Grid.ColumnProperty, 2);
            btnMyWonLostAll.Children.Add(onShowAllHands);
            FilterGridpopupGrid.Children.Add(btnMyWonLostAll);
            btnSearch = new Views.ActionButton.SubmitImage
            {
                WidthRequest = 420,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RegularSource = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("VisualizerBtnSearch.png"),
                RegularScale = 1,
                PressedScale = 0.9,
            };
            btnSearch.Completed += OnSearch_TouchCompleted;
            btnSearch.SetBinding(VisualElement.IsEnabledProperty, "EnableVisualizerFilters");
            btnSearch.SetValue(Grid.RowProperty, 3);
            btnSearch.SetValue(Grid.ColumnProperty, 1);
            btnSearch.SetValue(Grid.ColumnSpanProperty, 4);
            FilterGridpopupGrid.Children.Add(btnSearch);
            BoxView listHeaderBackground = new BoxView
            {
                BackgroundColor = Color.Black,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            listHeaderBackground.SetValue(Grid.RowProperty, 4);
            listHeaderBackground.SetValue(Grid.ColumnProperty, 1);
            listHeaderBackground.SetValue(Grid.ColumnSpanProperty, 4);
            FilterGridpopupGrid.Children.Add(listHeaderBackground);
            Label lblhands = new Label
            {
                TextColor = Color.White,
                Text = "Hand",
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                LineBreakMode = Xamarin.Forms.LineBreakMode.NoWrap,
                Margin = new Thickness(4, 0, 0, 0)
            };
            lblhands.SetValue(Grid.RowProperty, 4);
            lblhands.SetValue(Grid.ColumnProperty, 1);
            FilterGridpopupGrid.Children.Add(lblhands);
            Label lblwinnerlist = new Label
            {
                TextColor = Color.White,
                Text = "Winner(s)",
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                LineBreakMode = Xamarin.Forms.LineBreakMode.NoWrap
            };
            lblwinnerlist.SetValue(Grid.RowProperty, 4);
            lblwinnerlist.SetValue(Grid.ColumnProperty, 2);
            FilterGridpopupGrid.Children.Add(lblwinnerlist);
            Label lblpot = new Label
            {
                TextColor = Color.White,
                Text = "Pot",
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                LineBreakMode = Xamarin.Forms.LineBreakMode.NoWrap
            };
            lblpot.SetValue(Grid.RowProperty, 4);
            lblpot.SetValue(Grid.ColumnProperty, 3);
            FilterGridpopupGrid.Children.Add(lblpot);
            Label lblPreflopCards = new Label
            {
                TextColor = Color.White,
                Text = "Cards",
                HorizontalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                VerticalTextAlignment = (Xamarin.Forms.TextAlignment)new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"),
                LineBreakMode = Xamarin.Forms.LineBreakMode.NoWrap,
                Margin = new Thickness(-2, 0, 2, 0)
            };
            lblPreflopCards.SetValue(Grid.RowProperty, 4);
            lblPreflopCards.SetValue(Grid.ColumnProperty, 4);
            FilterGridpopupGrid.Children.Add(lblPreflopCards);
            HandDetailList = new ListView
            {
                BackgroundColor = Color.FromRgb(41, 45, 51),
                Margin = new Thickness(0, 0, 0, 10),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Start,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
            };
            HandDetailList.ItemTapped += Handle_ItemTapped;
            HandDetailList.SetBinding(ListView.ItemsSourceProperty, "HandList");
            HandDetailList.SetValue(Grid.RowProperty, 5);
            HandDetailList.SetValue(Grid.ColumnProperty, 1);
            HandDetailList.SetValue(Grid.ColumnSpanProperty, 4);
            DataTemplate HHDetailTemplateList = new DataTemplate(() =>
            {
                Grid TableDetailsControl = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Fill,
                };
                TableDetailsControl.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*") });
                TableDetailsControl.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30*") });
                TableDetailsControl.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30*") });
                TableDetailsControl.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*") });
                TableDetailsControl.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("100*") });
                RoundedBoxView objRoundBoxViewBg = new RoundedBoxView
                {
                    TranslationX = 0,
                };
                objRoundBoxViewBg.SetValue(Grid.RowProperty, 0);
                objRoundBoxViewBg.SetValue(Grid.ColumnProperty, 0);
                objRoundBoxViewBg.SetValue(Grid.ColumnSpanProperty, 4);
                objRoundBoxViewBg.SetValue(RoundedBoxView.BackgroundColorProperty, Color.FromHex("111111"));
                objRoundBoxViewBg.SetValue(RoundedBoxView.CornerRadiusProperty, 0d);
                objRoundBoxViewBg.SetValue(RoundedBoxView.BorderColorProperty, Color.Transparent);
                objRoundBoxViewBg.SetValue(RoundedBoxView.BorderThicknessProperty, 0);
                objRoundBoxViewBg.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                objRoundBoxViewBg.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
                TableDetailsControl.Children.Add(objRoundBoxViewBg);
                Image objIcon_HHWinLoss = new Image();
                objIcon_HHWinLoss.Aspect = Aspect.AspectFit;
                objIcon_HHWinLoss.VerticalOptions = LayoutOptions.Center;
                objIcon_HHWinLoss.HorizontalOptions = LayoutOptions.FillAndExpand;
                objIcon_HHWinLoss.SetBinding(Image.SourceProperty, "IsWonSrc");
                objIcon_HHWinLoss.SetValue(Grid.RowProperty, 0);
                objIcon_HHWinLoss.SetValue(Grid.ColumnProperty, 0);
                TableDetailsControl.Children.Add(objIcon_HHWinLoss);

                Label objHHCards = new Label
                {
                    TextColor = Color.White,
                    ClassId = "IconLabel",
                    HorizontalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily = "Rubik",
                    FontSize = 10,
                    Margin = new Thickness(3, 0, 3, 0)
                };
                objHHCards.SetBinding(Label.TextProperty, "V_HHCards");
                objHHCards.SetValue(Grid.RowProperty, 0);
                objHHCards.SetValue(Grid.ColumnProperty, 1);
                TableDetailsControl.Children.Add(objHHCards);
                Image objIcon_HHCards = new Image();
                objIcon_HHCards.Aspect = Aspect.AspectFit;
                objIcon_HHCards.VerticalOptions = LayoutOptions.Center;
                objIcon_HHCards.HorizontalOptions = LayoutOptions.FillAndExpand;
                objIcon_HHCards.SetBinding(Image.SourceProperty, "IconHHCards");
                objIcon_HHCards.SetValue(Grid.RowProperty, 0);
                objIcon_HHCards.SetValue(Grid.ColumnProperty, 1);
                objIcon_HHCards.BindingContextChanged += OnImageContextChanged;
                TableDetailsControl.Children.Add(objIcon_HHCards);
                Image objIcon_TableWinCards = new Image();
                objIcon_TableWinCards.Aspect = Aspect.AspectFit;
                objIcon_TableWinCards.VerticalOptions = LayoutOptions.Center;
                objIcon_TableWinCards.HorizontalOptions = LayoutOptions.FillAndExpand;
                objIcon_TableWinCards.SetBinding(Image.SourceProperty, "BoardCardsSausageLink");
                objIcon_TableWinCards.SetValue(Grid.RowProperty, 0);
                objIcon_TableWinCards.SetValue(Grid.ColumnProperty, 2);
                TableDetailsControl.Children.Add(objIcon_TableWinCards);

                Label objHHTotalPotAmt = new Label
                {
                    TextColor = Color.White,
                    ClassId = "IconLabel",
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    WidthRequest = 110,
                    Margin = new Thickness(-2, 0, 2, 0)
                };
                objHHTotalPotAmt.SetBinding(Label.TextProperty, "V_TotalPotAmount", converter: (IValueConverter)Resources["BigNumberToKMBConverter"]);
                objHHTotalPotAmt.SetValue(Grid.RowProperty, 0);
                objHHTotalPotAmt.SetValue(Grid.ColumnProperty, 3);
                TableDetailsControl.Children.Add(objHHTotalPotAmt);
                return new ViewCell { View = TableDetailsControl };
            });
            HandDetailList.SetValue(ItemsView<Xamarin.Forms.Cell>.ItemTemplateProperty, HHDetailTemplateList);
            FilterGridpopupGrid.Children.Add(HandDetailList);
            ObjGameTypeList = new Views.Menu.GameTypeList
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false
            };
            ObjGameTypeList.SetValue(Grid.RowProperty, 2);
            ObjGameTypeList.SetValue(Grid.RowSpanProperty, 4);
            ObjGameTypeList.SetValue(Grid.ColumnProperty, 1);
            ObjGameTypeList.SetValue(Grid.ColumnSpanProperty, 4);
            ObjGameTypeList.OnSelectGameType += ObjGameTypeList_OnSelectGameType;
            FilterGridpopupGrid.Children.Add(ObjGameTypeList);
            CalendarCtrl = new Calendar
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.FromHex("#21202A"),
                DatesBackgroundColor = Color.FromHex("#21202A"),
                DatesTextColor = Color.White,
                DatesFontSize = 10,
                BorderWidth = 0,
                BorderColor = Color.FromHex("#21202A"),
                WeekdaysTextColor = Color.White,
                WeekdaysBackgroundColor = Color.FromHex("#21202A"),
                WeekdaysFontSize = 12,
                Padding = new Thickness(0),
                DatesBackgroundColorOutsideMonth = Color.FromHex("#21202A"),
                TitleLabelTextColor = Color.White,
                TitleLabelFontSize = 14,
                SelectedFontSize = Convert.ToInt32(14),
                SelectedBorderWidth = 2,
                SelectedBorderColor = Color.FromHex("#10528F"),
                SelectedTextColor = Color.FromHex("#CEBE63"),
                TitleLeftArrowTextColor = Color.FromHex("#10528F"),
                TitleRightArrowTextColor = Color.FromHex("#10528F"),
                DisableDatesLimitToMaxMinRange = true,
                DisabledBackgroundColor = Color.Transparent,
                DisabledBorderWidth = 0,
                DisabledBorderColor = Color.Transparent,
                DisabledFontSize = 10,
                DisabledTextColor = Color.FromHex("#636563"),
                DatesTextColorOutsideMonth = Color.FromHex("#636563"),
            };
            CalendarCtrl.DateClicked += StartDate_DateClicked;
            CalendarCtrl.SetValue(Grid.RowProperty, 1);
            CalendarCtrl.SetValue(Grid.RowSpanProperty, 5);
            CalendarCtrl.SetValue(Grid.ColumnProperty, 1);
            CalendarCtrl.SetValue(Grid.ColumnSpanProperty, 4);
            FilterGridpopupGrid.Children.Add(CalendarCtrl);
            ActPageLoder = new ActivityIndicator
            {
                Color = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            ActPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsShowLoader");
            ActPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsShowLoader");
            ActPageLoder.SetValue(Grid.RowProperty, 5);
            ActPageLoder.SetValue(Grid.ColumnProperty, 0);
            ActPageLoder.SetValue(Grid.ColumnSpanProperty, 6);
            FilterGridpopupGrid.Children.Add(ActPageLoder);
            HistorypopupGrid.Children.Add(FilterGridpopupGrid);
            ((Layout<View>)layout).Children.Add(mainLayoutGrid);
            this.Content = layout;
        }

        #region Event Methods

        /// <summary>
        /// If the view model is missing, the resulting exception is discarded and nothing is wired.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
                m_HandsListViewModel.ObjCalendar.OnDateClicked += StartDate_DateClicked;
                m_HandsListViewModel.ObjCalendar.OnDateEndClicked += EndDate_DateClicked;
                ObjGameTypeList.BindingContext = m_HandsListViewModel.ListGameTypesPopUp;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Resets the game type label to the localized "all" text and hides both overlays. It also
        /// unsubscribes the calendar handlers, so reopening the popup does not attach them twice.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                lblGameType.Text = MisaZa.UtilityClasses.Common.ObjLanguageResource.Value.All_GameType_Label;
                base.OnDisappearing();
                if (ObjGameTypeList != null)
                    ObjGameTypeList.IsVisible = false;
                if (CalendarCtrl != null)
                    CalendarCtrl.IsVisible = false;
                var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
                if (m_HandsListViewModel != null)
                {
                    m_HandsListViewModel.ObjCalendar.OnDateClicked -= StartDate_DateClicked;
                    m_HandsListViewModel.ObjCalendar.OnDateEndClicked -= EndDate_DateClicked;
                }
                ObjGameTypeList.BindingContext = null;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Notifies the view model before the base popup handling decides whether the outside tap
        /// closes it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            m_HandsListViewModel.OnVisualizerPopupClosing();
            return base.OnBackgroundClicked();
        }
        /// <summary>
        /// True only while the search command runs, so a completed touch arriving during that call
        /// is ignored.
        /// </summary>
        bool FirstSearchClicked;
        void OnSearch_TouchCompleted(object sender, TouchEffect.EventArgs.TouchCompletedEventArgs e)
        {
            if (!FirstSearchClicked)
            {
                var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);

                // A search needs a start day strictly before the end day; the same day or a
                // reversed range shows the alert and runs nothing.
                if (m_HandsListViewModel.V_StartDate.Date < m_HandsListViewModel.V_EndDate.Date)
                {
                    lblGameType.Text = MisaZa.UtilityClasses.Common.ObjLanguageResource.Value.All_GameType_Label;

                    FirstSearchClicked = true;
                    m_HandsListViewModel.IsBackRequested = false;
                    // Sets the flag to false and then back to true, so its value is unchanged when
                    // the command runs.
                    if (m_HandsListViewModel.IsFirstSearchExecute)
                    {
                        m_HandsListViewModel.IsFirstSearchExecute = false;
                        m_HandsListViewModel.IsFirstSearchExecute = true;
                    }
                    m_HandsListViewModel.OnBtnSearchCommand.Execute(null);
                    FirstSearchClicked = false;
                }
                else
                {
                    if (m_HandsListViewModel.V_StartDate.Date > m_HandsListViewModel.V_EndDate.Date)
                    {
                        MisaZa.Helpers.CustomAlertMessage.OnShowCustomAlert("Please select an end date after the start date.", Color.FromHex("#1f8224"));

                    }
                    else
                    {

                        MisaZa.Helpers.CustomAlertMessage.OnShowCustomAlert("Please select an end date after the start date.", Color.FromHex("#1f8224"));
                    }

                }
            }
            // Reached after every completed touch that doesn't throw, leaving the label on the
            // localized "all" text.
            lblGameType.Text = MisaZa.UtilityClasses.Common.ObjLanguageResource.Value.All_GameType_Label;
        }

        /// <summary>
        /// Tap on the transparent right strip. It only calls OnVisualizerPopupClosing; nothing here
        /// pops the page.
        /// </summary>
        async void OnBtnClosePopup(object sender, EventArgs e)
        {
            var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            m_HandsListViewModel.OnVisualizerPopupClosing();
        }
        /// <summary>
        /// Clears the selection after 100 ms so the tapped row does not stay highlighted.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            await Task.Delay(100);
            this.HandDetailList.SelectedItem = null;
        }
        void OnWonHandsTap(object sender, EventArgs e)
        {
            var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            m_HandsListViewModel.OnWonHandsCommand.Execute(null);
        }
        void OnLostHandsTap(object sender, EventArgs e)
        {
            var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            m_HandsListViewModel.OnLostHandsCommand.Execute(null);
        }
        void OnAllHandsTap(object sender, EventArgs e)
        {
            var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            m_HandsListViewModel.OnAllHandsCommand.Execute(null);
        }
        /// <summary>
        /// 1 means the start date and 2 the end date in ShowCalendarForDate.
        /// </summary>
        void OnShowCalendar(object sender, EventArgs e)
        {
            ShowCalendarForDate(1);
        }
        void OnShowCalendarForEndDate(object sender, EventArgs e)
        {
            ShowCalendarForDate(2);
        }
        void OnShowGameTypeList(object sender, EventArgs e)
        {
            ViewHandListViewModel ObjViewHandListViewModel;
            ObjViewHandListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            ObjViewHandListViewModel.OnGameTypeDropDownClicked.Execute(null);
        }
        /// <summary>
        /// The item arrives as object; anything that is not GameDetails makes SelectedGameType
        /// null.
        /// </summary>
        void ObjGameTypeList_OnSelectGameType(Object sender, Object e)
        {
            ViewHandListViewModel ObjViewHandListViewModel;
            ObjViewHandListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
            ObjViewHandListViewModel.SelectedGameType = e as GameDetails;

        }
        /// <summary>
        /// Example: tapping the end date copies V_EndDate into objCurrentDate and preselects that
        /// day with its time dropped. It then detaches both handlers and attaches only
        /// EndDate_DateClicked, so a pick updates one field. Tapping again hides the calendar. The
        /// game type list is hidden first so it is not left open under the calendar.
        /// </summary>
        void ShowCalendarForDate(int Datetype)
        {
            switch (Datetype)
            {
                case 1:
                    ViewHandListViewModel ObjViewHandListViewModel;
                    ObjViewHandListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
                    objCurrentDate = ObjViewHandListViewModel.V_StartDate;

                    break;
                case 2:
                    ObjViewHandListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
                    objCurrentDate = ObjViewHandListViewModel.V_EndDate;

                    break;
            }
            try
            {
                CalendarCtrl.SelectedDate = new DateTime(objCurrentDate.Year, objCurrentDate.Month, objCurrentDate.Day);
            }
            catch (Exception e)
            {
                // Falls back to now if setting the preselected date throws.
                CalendarCtrl.SelectedDate = DateTime.Now;
            }
            CalendarCtrl.DateClicked -= StartDate_DateClicked;
            CalendarCtrl.DateClicked -= EndDate_DateClicked;
            if (Datetype == 1)
                CalendarCtrl.DateClicked += StartDate_DateClicked;
            else
                CalendarCtrl.DateClicked += EndDate_DateClicked;
            ObjGameTypeList.IsVisible = false;
            if (!CalendarCtrl.IsVisible)
                CalendarCtrl.IsVisible = true;
            else
                CalendarCtrl.IsVisible = false;
        }

        /// <summary>
        /// Clears a card image's source only when the page, not the image, has no binding context.
        /// </summary>
        private void OnImageContextChanged(object sender, EventArgs e)
        {
            if (this.BindingContext != null) return;
            var image = (Image)sender;
            image.Source = null;
        }
        /// <summary>
        /// Accepts only days before today; a later day changes nothing but still closes the
        /// calendar. A day 10 days back plus 365 is after today, so CompareTo gives a positive
        /// value and ShowDateRange is stored as "7". A day 400 days back gives a negative value and
        /// leaves the setting alone. The label gets the short date pattern, and V_StartDate gets
        /// the date without its time.
        /// </summary>
        void StartDate_DateClicked(object sender, DateTimeEventArgs e)
        {
            try
            {
                if (e.DateTime < DateTime.Now.Date)
                {
                    int day = e.DateTime.Date.AddDays(365).CompareTo(DateTime.Now.Date);
                    if (day >= 0)
                        Settings.Current.AddOrUpdateValue("ShowDateRange", "7");

                    this.lblFromDate.Text = e.DateTime.ToString("d");
                    var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
                    m_HandsListViewModel.V_StartDate = e.DateTime.Date;
                }
            }
            catch (Exception)
            {

                // Rethrowing skips the line that hides the calendar.
                throw;
            }
            CalendarCtrl.IsVisible = false;
        }
        /// <summary>
        /// Same rules as the start handler, applied to lblToDate and V_EndDate; errors are
        /// swallowed here, so the calendar is hidden afterwards.
        /// </summary>
        void EndDate_DateClicked(object sender, DateTimeEventArgs e)
        {
            try
            {
                if (e.DateTime < DateTime.Now.Date)
                {
                    int day = e.DateTime.Date.AddDays(365).CompareTo(DateTime.Now.Date);
                    if (day >= 0)
                        Settings.Current.AddOrUpdateValue("ShowDateRange", "7");

                    this.lblToDate.Text = e.DateTime.ToString("d");
                    var m_HandsListViewModel = (this.HandDetailList.BindingContext as MisaZa.ViewModels.ViewHandListViewModel);
                    m_HandsListViewModel.V_EndDate = e.DateTime.Date;
                }
            }
            catch
            {

            }
            CalendarCtrl.IsVisible = false;
        }

        #endregion
    }
}
