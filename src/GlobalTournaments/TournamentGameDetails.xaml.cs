/*
 * Code-behind for the tournament details page, which supplies item templates for two lists
 * declared in its markup: tables and players. The player row is a dark grid with an avatar column
 * and two text columns, filled from per-item bindings for the name, payout, ranking, table, chips
 * and bounty. Converters for the avatar image and the name colour are looked up by key, first in
 * this page's resources and then in the application's. The templates are assigned right after
 * InitializeComponent, so TableList and PlayerList already exist when they are set.
 */
using MisaZa.NativeControls;
using Xamarin.Forms;

namespace MisaZa.Views.GlobalTournaments
{
    /// <summary>
    /// Tournament Game Details Page
    /// </summary>
    public partial class TournamentGameDetails : ContentPage
    {


        public TournamentGameDetails()
        {
            InitializeComponent();
            // Each DataTemplate wraps a factory delegate, so a new cell is built for every item
            // that needs one. The player template gets the page so its resource lookups can see
            // page-level converters.
            TableList.ItemTemplate = new DataTemplate(new TableItemTemplate().LoadDataTemplate);
            PlayerList.ItemTemplate = new DataTemplate(new PlayerItemTemplate(this).LoadDataTemplate);
        }

        /// <summary>
        /// Item template for a player row of the tournament.
        /// </summary>
        private sealed class PlayerItemTemplate
        {
            /// <summary>
            /// Searched before the application resources in FindResource. Null is tolerated and
            /// skips straight to the application.
            /// </summary>
            private readonly Page page;

            internal PlayerItemTemplate(Page page)
            {
                this.page = page;
            }

            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    BackgroundColor = Color.FromHex("#212121"),
                    Margin = new Thickness(0, 4, 0, 4),
                    Padding = new Thickness(0)
                };
                // Star weights add up to 100 (2+15+38+44+1), so the columns take 2%, 15%, 38%, 44%
                // and 1% of the row width. Columns 0 and 4 hold nothing and act only as side
                // margins.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Fixed heights add up to 65 units. Row 3 (5 units) holds no content and only adds
                // space under the text, while the avatar spans all four rows.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });

                var avatarBackground = new Image
                {
                    StyleId = "BG_PlayerAvatar",
                    Source = "AvatarBg",
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(avatarBackground, 0);
                Grid.SetRowSpan(avatarBackground, 4);
                Grid.SetColumn(avatarBackground, 1);
                grid.Children.Add(avatarBackground);

                // Added after the background image in the same cell, so it is drawn on top of it.
                var profileImage = new NativeProfileImage();
                Grid.SetRow(profileImage, 0);
                Grid.SetRowSpan(profileImage, 4);
                Grid.SetColumn(profileImage, 1);
                profileImage.SetBinding(Image.SourceProperty,
                    new Binding("ProfileImageURL", converter: (IValueConverter)FindResource("SetProfileImage")));
                grid.Children.Add(profileImage);

                var playerLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.End,
                    FontSize = 15,
                    Margin = new Thickness(5, 0, 0, 0),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(playerLabel, 0);
                Grid.SetColumn(playerLabel, 2);
                Grid.SetColumnSpan(playerLabel, 1);
                playerLabel.SetBinding(Label.TextProperty, new Binding("Players"));
                // The name colour comes from the Chips value through the WinnerTextColor
                // converter, not from a fixed colour.
                playerLabel.SetBinding(Label.TextColorProperty,
                    new Binding("Chips", converter: (IValueConverter)FindResource("WinnerTextColor")));
                grid.Children.Add(playerLabel);

                // Shares row 0 with the player name and is bottom-aligned like it, so both lines
                // sit on the same baseline area. For example, a TicketPayout of 500 shows "Payout
                // : 500".
                var payoutLabel = CreateDetailLabel(0, 3, "TicketPayout", "Payout : {0}", TextAlignment.End);
                payoutLabel.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(payoutLabel);

                var rankingLabel = CreateDetailLabel(1, 2, "Sr", "Ranking: {0}", TextAlignment.Center);
                rankingLabel.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(rankingLabel);

                var tableLabel = CreateDetailLabel(1, 3, "ShowTableId", "Table ID : {0}", TextAlignment.Center);
                tableLabel.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(tableLabel);

                var chipsLabel = CreateDetailLabel(2, 2, "Chips", "Chips: {0}", TextAlignment.Center);
                grid.Children.Add(chipsLabel);

                var bountyLabel = CreateDetailLabel(2, 3, "Bounty", "Bounty: {0}", TextAlignment.Center);
                bountyLabel.HorizontalTextAlignment = TextAlignment.Start;
                // Takes up its grid cell but is hidden whenever the item's IsBounty is false.
                bountyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBounty"));
                grid.Children.Add(bountyLabel);

                var cell = new NativeViewCell();
                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Builds the small grey detail text. The format wraps the bound value, so Chips 1200
            /// becomes "Chips: 1200". Only vertical alignment is set here, and callers adjust
            /// horizontal alignment themselves.
            /// </summary>
            private static Label CreateDetailLabel(int row, int column, string path, string format, TextAlignment verticalAlignment)
            {
                var label = new Label
                {
                    TextColor = Color.FromHex("#ADAFAE"),
                    FontSize = 11,
                    VerticalTextAlignment = verticalAlignment,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
                return label;
            }

            /// <summary>
            /// Runs each time a cell is built. The page's dictionary is checked with TryGetValue,
            /// but the application dictionary is read with its indexer and no check.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (page != null && page.Resources != null && page.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
