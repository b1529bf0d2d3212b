/*
 * Builds the profile popup's view tree in code: a scroll view holds a relative layout whose outer
 * grid centres a ten-row, five-column content grid. Controls bind to the binding context by
 * property name, and static helpers fill repeated cells such as colour swatches with tick
 * overlays, stat value and caption pairs, and dividers. Taps, text changes, checkbox changes and
 * emoji taps are routed to page handlers like OnBtnClosePopup and FirstTap.
 */
using DLToolkit.Forms.Controls;
using MisaZa.LanguageHelpers;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using MisaZa.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class ShowOtherProfileData : PopupPage, IDisposable
    {
        private Image ImgClosePopup;
        private Image BG_PlayerAvatar;
        private Image ImgPlayerAvatar;
        private NativeEntry ColorNote;
        /// <summary>
        /// Tick overlays returned by AddNoteColor, one per swatch column 1 to 6, each starting
        /// hidden at opacity 0.
        /// </summary>
        private Image Tick1;
        private Image Tick2;
        private Image Tick3;
        private Image Tick4;
        private Image Tick5;
        private Image Tick6;
        private CSTCheckBox chkMutePlayer;
        private FlowListView EmojiItemList;
        private Image reportPlayer;

        /// <summary>
        /// Resources is filled first because the avatar binding below reads its "SetProfileImage"
        /// converter by key.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("SetProfileImage", new ProfileImageFromURL());
            HasKeyboardOffset = false;
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#99070810");
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            var contentGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(2) },
                    new ColumnDefinition { Width = Star(32) },
                    new ColumnDefinition { Width = Star(32) },
                    new ColumnDefinition { Width = Star(32) },
                    new ColumnDefinition { Width = Star(2) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(50) },
                    new RowDefinition { Height = Star(2) },
                    new RowDefinition { Height = Star(12) },
                    new RowDefinition { Height = Star(6) },
                    new RowDefinition { Height = Star(8) },
                    new RowDefinition { Height = Star(10) },
                    new RowDefinition { Height = Star(11) },
                    new RowDefinition { Height = Star(9) },
                    new RowDefinition { Height = Star(10) },
                    new RowDefinition { Height = Star(30) }
                }
            };

            var popupBackground = new Image { Aspect = Aspect.Fill };
            popupBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            contentGrid.Children.Add(popupBackground, 0, 5, 0, 10);

            var popupHeader = new Image { Aspect = Aspect.Fill };
            popupHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            contentGrid.Children.Add(popupHeader, 0, 5, 0, 1);

            contentGrid.Children.Add(new Label
            {
                Text = "Profile",
                TextColor = Color.FromHex("#B9B9B9"),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            }, 1, 4, 0, 1);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(ImgClosePopup, OnBtnClosePopup);
            contentGrid.Children.Add(ImgClosePopup, 3, 5, 0, 1);

            BG_PlayerAvatar = new Image
            {
                Source = "AvatarBlack",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            contentGrid.Children.Add(BG_PlayerAvatar, 1, 4, 1, 3);

            ImgPlayerAvatar = new Image
            {
                Margin = new Thickness(0, 0, 0, -1),
                HeightRequest = 60,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            ImgPlayerAvatar.SetBinding(Image.SourceProperty, new Binding("PlayerImageURL", converter: (IValueConverter)Resources["SetProfileImage"]));
            contentGrid.Children.Add(ImgPlayerAvatar, 1, 4, 1, 3);

            var userNameLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            userNameLabel.SetBinding(Label.TextProperty, "lblUserName");
            contentGrid.Children.Add(userNameLabel, 1, 4, 3, 4);

            var userIdLabel = new Label
            {
                Opacity = 0,
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(-15, 15, 0, -10)
            };
            userIdLabel.SetBinding(Label.TextProperty, "lblUserId", stringFormat: "User ID : {0}");
            contentGrid.Children.Add(userIdLabel, 2, 5, 2, 3);

            ColorNote = new NativeEntry
            {
                Placeholder = (string)new TranslateExtension { Text = "lblTagText" }.ProvideValue(null),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            ColorNote.SetBinding(Entry.TextProperty, "TagText");
            ColorNote.TextChanged += ClubNotice_TextChanged;
            ColorNote.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            ColorNote.FontSize = 14;
            ColorNote.TextColor = Color.FromHex("#ADAFAE");
            ColorNote.IsPlayerEntry = true;
            ColorNote.VerticalOptions = LayoutOptions.FillAndExpand;
            contentGrid.Children.Add(ColorNote, 1, 4, 4, 5);

            var noteColorGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(1) },
                    new ColumnDefinition { Width = Star(16.33) },
                    new ColumnDefinition { Width = Star(16.33) },
                    new ColumnDefinition { Width = Star(16.33) },
                    new ColumnDefinition { Width = Star(16.33) },
                    new ColumnDefinition { Width = Star(16.33) },
                    new ColumnDefinition { Width = Star(16.33) },
                    new ColumnDefinition { Width = Star(1) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(100) }
                }
            };
            Tick1 = AddNoteColor(noteColorGrid, 1, "FNoteColor", FirstTap);
            Tick2 = AddNoteColor(noteColorGrid, 2, "SNoteColor", SecondTap);
            Tick3 = AddNoteColor(noteColorGrid, 3, "TNoteColor", ThirdTap);
            Tick4 = AddNoteColor(noteColorGrid, 4, "FourNoteColor", FourthTap);
            Tick5 = AddNoteColor(noteColorGrid, 5, "FifthNoteColor", FifthTap);
            Tick6 = AddNoteColor(noteColorGrid, 6, "SixNoteColor", SixthTap);
            contentGrid.Children.Add(noteColorGrid, 1, 4, 5, 6);

            contentGrid.Children.Add(new Image
            {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            }, 0, 5, 6, 7);

            AddStat(contentGrid, 1, "Career_VIPI", "{0} %", "VPIP");
            AddDivider(contentGrid, 1);
            AddStat(contentGrid, 2, "Career_TotalHands", null, "Hands");
            AddDivider(contentGrid, 2);
            AddStat(contentGrid, 3, "Career_TotalGames", null, "Games");

            contentGrid.Children.Add(new Image
            {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            }, 0, 5, 6, 7);

            chkMutePlayer = new CSTCheckBox();
            chkMutePlayer.SetValue(CSTCheckBox.CheckIDProperty, "MutePlayer");
            chkMutePlayer.OnCheckedChanged += CSTCheckBox_OnCheckedChanged;
            chkMutePlayer.CheckText = (string)new TranslateExtension { Text = "lblMutePlayer" }.ProvideValue(null);
            chkMutePlayer.VerticalOptions = LayoutOptions.Start;
            chkMutePlayer.HorizontalOptions = LayoutOptions.Start;
            contentGrid.Children.Add(chkMutePlayer, 1, 3, 7, 8);

            reportPlayer = new Image
            {
                Source = "btnreportplayer",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            AddTap(reportPlayer, OnReportAbuse);
            contentGrid.Children.Add(reportPlayer, 3, 7);

            EmojiItemList = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 10, 0, 10),
                SeparatorVisibility = SeparatorVisibility.Default,
                HorizontalOptions = LayoutOptions.Center,
                HasUnevenRows = true,
                FlowColumnCount = 4
            };
            EmojiItemList.FlowItemTapped += Handle_EmojiItemTapped;
            EmojiItemList.FlowColumnTemplate = CreateEmojiItemTemplate();
            contentGrid.Children.Add(EmojiItemList, 1, 4, 8, 10);

            var outerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(5) },
                    new ColumnDefinition { Width = Star(90) },
                    new ColumnDefinition { Width = Star(5) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(10) },
                    new RowDefinition { Height = Star(80) },
                    new RowDefinition { Height = Star(10) }
                }
            };
            outerGrid.Children.Add(contentGrid, 1, 1);

            var mainLayout = new RelativeLayout();
            mainLayout.Children.Add(outerGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = new ScrollView { Content = mainLayout };
        }

        /// <summary>
        /// Star sizes share space by weight, so columns 2, 32, 32, 32 and 2 give each middle column
        /// 32 of 100 parts of the width.
        /// </summary>
        private static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        private static void AddTap(View view, EventHandler handler)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += handler;
            view.GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Swatch and tick share one cell so the tick draws over the swatch, and both get the same
        /// handler so a tap on either counts.
        /// </summary>
        private static Image AddNoteColor(Grid grid, int column, string colorPath, EventHandler onTap)
        {
            var colorBox = new RoundedBox
            {
                HeightRequest = 35,
                WidthRequest = 35,
                CornerRadius = 2,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            colorBox.SetBinding(VisualElement.BackgroundColorProperty, colorPath);
            AddTap(colorBox, onTap);
            grid.Children.Add(colorBox, column, 0);

            var tick = new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                Source = "IconTick3",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Opacity = 0
            };
            AddTap(tick, onTap);
            grid.Children.Add(tick, column, 0);
            return tick;
        }

        /// <summary>
        /// Value and caption share a row 6 cell and are kept apart by Center versus End alignment;
        /// a format of "{0} %" shows 25 as "25 %", while null shows the raw value.
        /// </summary>
        private static void AddStat(Grid grid, int column, string valuePath, string stringFormat, string caption)
        {
            var valueLabel = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 10)
            };
            valueLabel.SetBinding(Label.TextProperty, valuePath, stringFormat: stringFormat);
            grid.Children.Add(valueLabel, column, 6);

            grid.Children.Add(new Label
            {
                Text = caption,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 5)
            }, column, 6);
        }

        /// <summary>
        /// End alignment puts the divider on the column's right edge, between two stat columns.
        /// </summary>
        private static void AddDivider(Grid grid, int column)
        {
            grid.Children.Add(new Image
            {
                Source = "ImageDivider",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand
            }, column, 6);
        }
	}
}
