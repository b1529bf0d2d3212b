/*
 * Builds the per-row layout for the tournament list on the lobby page. CreateTourneyTemplate
 * returns a DataTemplate whose factory lays out a two-row grid for one tournament and binds each
 * label and icon to that tournament's properties. CreateTypeIcon and CreateInfoLabel build the
 * repeated icon and label shapes used there. Fixed artwork comes from the AnimationCLS image
 * sources, which every row shares, while text, colours and visibility come from each row's binding
 * context. Some values pass through converters looked up by key with FindConverter.
 */
namespace MisaZa.Views.Lobby
{
    #region using
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using MisaZa.UtilityClasses;
    using Plugin.Settings;
    using Plugin.Settings.Abstractions;
    using Newtonsoft.Json;
    using Plugin.Geolocator.Abstractions;
    using Plugin.Geolocator;
    using System.Timers;
    using Rg.Plugins.Popup.Extensions;
    using MisaZa.Views.Menu;
    using MisaZa.CustomControls;
    using MisaZa.LanguageHelpers;
    using Plugin.Multilingual;
    using MisaZa.NativeControls;
    #endregion
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        #region UI Events
        public NewTourneyLobby()
        {
            // connection() runs before InitializeComponent, so any elements named in the XAML are
            // still null while it runs.
            connection();
            InitializeComponent();
        }
        #endregion

        #region Templates
        /// <summary>
        /// The lambda is a factory, so Xamarin.Forms calls it once per created cell and each row
        /// gets its own grid, labels and images.
        /// </summary>
        private DataTemplate CreateTourneyTemplate()
        {
            return new DataTemplate(() =>
            {
                // RowSpacing 1 leaves a one-unit gap between the two content rows, and the 4-unit
                // top and bottom margins space consecutive list rows apart.
                var rowGrid = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 0,
                    Margin = new Thickness(2, 4, 2, 4)
                };
                // Star widths split the row width in the ratio 45:25:15:15. On a 400-unit-wide row
                // that gives 180, 100, 60 and 60 units.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                // Row 0 has zero height, so only rows 1 and 2, 40 units each, take up space and
                // all content is placed there.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

                // Row background
                var background = new Image
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Binding "." with an explicit source binds to the image source object itself, so
                // the background ignores the row's data and is the same for every row.
                background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.newrowbg));
                Grid.SetColumn(background, 0);
                Grid.SetRow(background, 1);
                // Spanning both content rows and all four columns puts the background behind every
                // other child, because it is added to the grid first.
                Grid.SetRowSpan(background, 2);
                Grid.SetColumnSpan(background, 4);
                rowGrid.Children.Add(background);

                // Tournament name
                var nameLabel = new Label
                {
                    FontSize = 14,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10, 5, 0, 0)
                };
                nameLabel.SetBinding(Label.TextProperty, "TourName");
                // The text colour is derived from the row's ColorCode through the converter
                // registered under the TourneyNameColor key.
                nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindConverter("TourneyNameColor")));
                Grid.SetRow(nameLabel, 1);
                Grid.SetColumn(nameLabel, 0);
                rowGrid.Children.Add(nameLabel);

                // Tournament type icons
                var typeStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                Grid.SetRow(typeStack, 2);
                Grid.SetColumn(typeStack, 0);
                // Each flag icon is shown only when its boolean property on the row is true. The
                // first two icons are 35 units wide and the later flag icons are 15.
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_SNG, 35, "IsSTT"));
                var gameTypeIcon = new Image
                {
                    WidthRequest = 35,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, -5, 0, 5)
                };
                // The game-type image comes from the row's ShowGameType property rather than from
                // a shared AnimationCLS source, so it can differ per tournament.
                gameTypeIcon.SetBinding(Image.SourceProperty, "ShowGameType");
                typeStack.Children.Add(gameTypeIcon);
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_LateReg, 15, "IsLateReg"));
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_Private, 15, "IsPassword"));
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_Turbo, 15, "IsTourbo"));
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_Fast, 15, "IsFast"));
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_Reentry, 15, "IsReEntry"));
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_Bounty, 15, "IsBounty"));
                typeStack.Children.Add(CreateTypeIcon(AnimationCLS.Image_DoubleUp, 15, "IsDoubleUp"));
                rowGrid.Children.Add(typeStack);

                // Start time
                var startTimeLabel = CreateInfoLabel("StartAndTime", TextAlignment.Start, new Thickness(0, 5, 0, -5));
                // This SetBinding replaces the plain text binding that CreateInfoLabel set, so the
                // start time is shown through the UTCTimeConverter output.
                startTimeLabel.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: FindConverter("UTCTimeConverter")));
                // The start-time and status labels occupy the same cell, column 2 spanning 2 in
                // row 1. Which one appears depends on IsSTT: it directly drives the status label
                // and, through the StartTimeVisibility converter, this one.
                startTimeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
                startTimeLabel.LineBreakMode = LineBreakMode.NoWrap;
                Grid.SetColumn(startTimeLabel, 2);
                Grid.SetColumnSpan(startTimeLabel, 2);
                Grid.SetRow(startTimeLabel, 1);
                rowGrid.Children.Add(startTimeLabel);

                // Status
                var statusLabel = CreateInfoLabel("Status", TextAlignment.Start, new Thickness(0, 5, 0, -5));
                statusLabel.SetBinding(VisualElement.IsVisibleProperty, "IsSTT");
                statusLabel.LineBreakMode = LineBreakMode.NoWrap;
                Grid.SetColumn(statusLabel, 2);
                Grid.SetColumnSpan(statusLabel, 2);
                Grid.SetRow(statusLabel, 1);
                rowGrid.Children.Add(statusLabel);

                // Prize
                var cupIcon = new Image
                {
                    WidthRequest = 15,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(11, 5, 0, -5)
                };
                cupIcon.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_Cup));
                Grid.SetColumn(cupIcon, 1);
                Grid.SetRow(cupIcon, 1);
                rowGrid.Children.Add(cupIcon);

                // The left margin of 29 places the text just past the cup icon, which starts at 11
                // and is 15 wide and so ends at 26. That leaves a 3-unit gap. The top 5 and bottom
                // -5 shift the label down 5 units without changing its height.
                var winningLabel = CreateInfoLabel("WinningAmt", TextAlignment.Start, new Thickness(29, 5, -16, -5));
                Grid.SetColumn(winningLabel, 1);
                Grid.SetRow(winningLabel, 1);
                rowGrid.Children.Add(winningLabel);

                // Buy-in
                var buyInLabel = CreateInfoLabel("BuyInPts", TextAlignment.Start, new Thickness(11, -5, -16, 5));
                // The buy-in label uses the same left offset of 11 as the cup icon above it, so
                // both start on one vertical line in column 1.
                Grid.SetColumn(buyInLabel, 1);
                Grid.SetRow(buyInLabel, 2);
                rowGrid.Children.Add(buyInLabel);

                // Players
                var userIcon = new Image
                {
                    WidthRequest = 15,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, -5, 0, 5)
                };
                userIcon.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User));
                Grid.SetColumn(userIcon, 2);
                Grid.SetRow(userIcon, 2);
                rowGrid.Children.Add(userIcon);

                // The 16-unit left margin moves the centred player count past the 15-wide user
                // icon at the start of column 2.
                var playersLabel = CreateInfoLabel("Players", TextAlignment.Center, new Thickness(16, -5, -16, 5));
                Grid.SetColumn(playersLabel, 2);
                Grid.SetRow(playersLabel, 2);
                rowGrid.Children.Add(playersLabel);

                // Status icon
                var statusIcon = new Image
                {
                    HeightRequest = 22,
                    WidthRequest = 22,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.End,
                    Margin = new Thickness(5, -10, 5, 10)
                };
                // The status icon's image is whatever the converter found under the
                // InverseBoolConverter key produces from Status. It spans both content rows in the
                // last column.
                statusIcon.SetBinding(Image.SourceProperty, new Binding("Status", converter: FindConverter("InverseBoolConverter")));
                Grid.SetColumn(statusIcon, 3);
                Grid.SetRow(statusIcon, 1);
                Grid.SetRowSpan(statusIcon, 2);
                rowGrid.Children.Add(statusIcon);

                // Each row is wrapped in a RippleViewCell, and the grid becomes its whole view.
                return new RippleViewCell { View = rowGrid };
            });
        }

        /// <summary>
        /// Builds a small icon from a shared image source, so every row shows the same artwork. Its
        /// visibility is bound to a property on the row, so the icon hides when that property is
        /// false.
        /// </summary>
        private Image CreateTypeIcon(ImageSource source, double width, string visiblePath)
        {
            var icon = new Image
            {
                WidthRequest = width,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -5, 0, 5)
            };
            icon.SetBinding(Image.SourceProperty, new Binding(".", source: source));
            // visiblePath is resolved against the row's binding context, so it must name a boolean
            // property on the tournament item.
            icon.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return icon;
        }

        /// <summary>
        /// Builds the white 11-point labels used for the row details, vertically centred, with the
        /// text bound to one property of the row.
        /// </summary>
        private Label CreateInfoLabel(string textPath, TextAlignment horizontalAlignment, Thickness margin)
        {
            var label = new Label
            {
                FontSize = 11,
                TextColor = Color.White,
                HorizontalTextAlignment = horizontalAlignment,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = margin
            };
            // Callers can replace this binding afterwards, as the start-time label does, because a
            // second SetBinding on the same property replaces the first.
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }
        #endregion
    }
}
