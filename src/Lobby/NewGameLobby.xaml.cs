/*
 * Builds the lobby page's list-row template in code instead of XAML. CreateTableRowTemplate
 * returns a DataTemplate whose factory builds a fresh grid each time a row is created. Each
 * element binds to a property of the row's item, such as TableName, Blinds or Maxplayers; the
 * background and flag images instead bind to fixed image sources. CreateFlagIcon builds the small
 * flag images. FindStaticResource supplies the value converters, checking the page's resources
 * before the application's.
 */
using System;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace MisaZa.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        private DataTemplate CreateTableRowTemplate()
        {
            // The lambda runs once for every cell the list creates, so each row gets its own
            // controls and bindings, and the converter lookups below also happen per cell rather
            // than once.
            return new DataTemplate(() =>
            {
                var rowGrid = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 0,
                    Margin = new Thickness(2, 4, 2, 4)
                };
                // Star widths are shared out by proportion: the five weights add up to 116, so the
                // table-name column gets 37/116, about 32% of the row width, and the icon column
                // about 12%.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(27, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });
                // Two fixed rows of 40 and 25 units plus the 1-unit RowSpacing make the content 66
                // units tall, before the 4-unit top and bottom margins.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });

                // The background spans all five columns and both rows and is added first, so every
                // later child is drawn above it.
                var background = new Image
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(background, 0);
                Grid.SetRow(background, 0);
                Grid.SetRowSpan(background, 2);
                Grid.SetColumnSpan(background, 5);
                // The "." path with an explicit source binds the image to that source object
                // itself, not to the row item.
                background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.newrowbg));
                rowGrid.Children.Add(background);

                var tableNameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10, 5, 0, 0)
                };
                Grid.SetRow(tableNameLabel, 0);
                Grid.SetColumn(tableNameLabel, 0);
                tableNameLabel.SetBinding(Label.TextProperty, new Binding("TableName"));
                // The item's ColorCode becomes the text color through the TableNameColor
                // converter, looked up when the cell is built.
                tableNameLabel.SetBinding(Label.TextColorProperty,
                    new Binding("ColorCode", converter: (IValueConverter)FindStaticResource("TableNameColor")));
                rowGrid.Children.Add(tableNameLabel);

                var gameTypeIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 2, 0, 0),
                    WidthRequest = 40
                };
                Grid.SetRow(gameTypeIcon, 0);
                // Spanning both rows centres the icon over the full row height, while the name and
                // flags split column 0 across the two rows.
                Grid.SetRowSpan(gameTypeIcon, 2);
                Grid.SetColumn(gameTypeIcon, 1);
                gameTypeIcon.SetBinding(Image.SourceProperty,
                    new Binding("GameID", converter: (IValueConverter)FindStaticResource("GameIDToGameTypeIconConverter")));
                rowGrid.Children.Add(gameTypeIcon);

                var flagsStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5,
                    Margin = new Thickness(10, -5, 0, 5),
                    FlowDirection = FlowDirection.MatchParent
                };
                Grid.SetRow(flagsStack, 1);
                Grid.SetColumn(flagsStack, 0);
                // Flags are added in a fixed left-to-right order, and each one shows only while
                // its bound item property is true.
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Badbeat, "IsBadBeatJackpot"));
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Private, "IsPassword"));
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Anonymous, "IsAnonymous"));
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Runittwice, "IsRITTable"));
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Fast, "IsFast"));
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Turbo, "IsTourbo"));
                // With a null path this icon gets no visibility binding, so it always shows, next
                // to the waiting-player count that follows it.
                flagsStack.Children.Add(CreateFlagIcon(AnimationCLS.Image_Waiting, null));

                var waitingLabel = new Label
                {
                    TextColor = Color.FromHex("#9DB7D7"),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0)
                };
                waitingLabel.SetBinding(Label.TextProperty, new Binding("WaitingPlrs"));
                flagsStack.Children.Add(waitingLabel);
                rowGrid.Children.Add(flagsStack);

                var blindsGrid = new Grid
                {
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                blindsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                blindsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Grid.SetRow(blindsGrid, 0);
                Grid.SetRowSpan(blindsGrid, 2);
                Grid.SetColumn(blindsGrid, 2);
                var blindsSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = 13,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.None
                };
                // The Blinds value goes through the BigNumberToKMBConverter first, and its result
                // is then formatted with {0:F2}.
                blindsSpan.SetBinding(Span.TextProperty,
                    new Binding("Blinds", converter: (IValueConverter)FindStaticResource("BigNumberToKMBConverter"), stringFormat: "{0:F2}"));
                var blindsText = new FormattedString();
                blindsText.Spans.Add(blindsSpan);
                blindsGrid.Children.Add(new Label { FormattedText = blindsText });
                rowGrid.Children.Add(blindsGrid);

                var minMaxGrid = new Grid
                {
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(minMaxGrid, 0);
                Grid.SetRowSpan(minMaxGrid, 2);
                Grid.SetColumn(minMaxGrid, 3);
                var minMaxSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontAttributes = FontAttributes.None,
                    FontSize = 13,
                    TextColor = Color.White
                };
                // MinMax uses the same converter as blinds but has no string format.
                minMaxSpan.SetBinding(Span.TextProperty,
                    new Binding("MinMax", converter: (IValueConverter)FindStaticResource("BigNumberToKMBConverter")));
                var minMaxText = new FormattedString();
                minMaxText.Spans.Add(minMaxSpan);
                minMaxGrid.Children.Add(new Label { FormattedText = minMaxText });
                rowGrid.Children.Add(minMaxGrid);

                // The bar's maximum comes from Maxplayers and its progress from AvlPlayers, so it
                // shows how full the table's seats are.
                var seatsProgress = new NativeProgressbar();
                Grid.SetRow(seatsProgress, 0);
                Grid.SetRowSpan(seatsProgress, 2);
                Grid.SetColumn(seatsProgress, 4);
                seatsProgress.SetBinding(NativeProgressbar.MaxValueProperty, new Binding("Maxplayers"));
                seatsProgress.SetBinding(NativeProgressbar.ProgressValueProperty, new Binding("AvlPlayers"));
                rowGrid.Children.Add(seatsProgress);

                // This label shares column 4 with the progress bar and is added after it, so the
                // player count is drawn on top of the bar.
                var playersLabel = new Label();
                Grid.SetRow(playersLabel, 0);
                Grid.SetRowSpan(playersLabel, 2);
                Grid.SetColumn(playersLabel, 4);
                // A dynamic resource, so the row restyles if LobbyTableStatuslabelStyle is
                // replaced at runtime.
                playersLabel.SetDynamicResource(VisualElement.StyleProperty, "LobbyTableStatuslabelStyle");
                var playersSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontAttributes = FontAttributes.Bold
                };
                playersSpan.SetBinding(Span.TextProperty, new Binding("TotalPlayers"));
                var playersText = new FormattedString();
                playersText.Spans.Add(playersSpan);
                playersLabel.FormattedText = playersText;
                rowGrid.Children.Add(playersLabel);

                // The grid is wrapped in a RippleViewCell because a list template has to produce a
                // cell, not a bare view.
                return new RippleViewCell { View = rowGrid };
            });
        }

        /// <summary>
        /// Creates a 15 by 15 centred image. When visibilityPath is given, the image shows or hides
        /// with that boolean property of the row item.
        /// </summary>
        private static Image CreateFlagIcon(ImageSource source, string visibilityPath)
        {
            var icon = new Image
            {
                WidthRequest = 15,
                HeightRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The source is bound as a constant object, as the row background is, not read from
            // the row item.
            icon.SetBinding(Image.SourceProperty, new Binding(".", source: source));
            if (visibilityPath != null)
            {
                icon.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
            }
            return icon;
        }

        /// <summary>
        /// Resolves a resource key, checking the page's own dictionary first, so a page-level entry
        /// overrides an application entry with the same key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // If the page has no resource dictionary, the lookup goes straight to the application
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // A key found only at application level is read through the application dictionary's
            // indexer.
            return Application.Current.Resources[key];
        }
    }
}
