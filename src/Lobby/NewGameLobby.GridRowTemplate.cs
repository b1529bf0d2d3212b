/*
 * Builds the visual tree for one row of the new-game lobby list: a two-row, two-column grid
 * showing the table name, the blinds, a player count with its icon and a game-type icon. Each
 * piece is bound either to a property of the row's binding context or to a static image source.
 * LoadDataTemplate uses FindConverter to resolve value converters by resource key: it checks the
 * elements in parentValues first and then the application-wide resources.
 */
using System;
using Xamarin.Forms;

using MisaZa.UtilityClasses;

namespace MisaZa.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        private sealed partial class GameRowTemplate
        {
            internal object LoadDataTemplate()
            {
                // Two fixed 60-unit rows give a 120-unit row height, and two 25-star columns split
                // the width equally, so both halves meet at the centre line.
                Grid rowGrid = new Grid();
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });

                // Spans all four cells and is added first, so every later child draws on top of
                // it.
                Image rowBackground = new Image();
                Grid.SetRow(rowBackground, 0);
                Grid.SetRowSpan(rowBackground, 2);
                Grid.SetColumn(rowBackground, 0);
                Grid.SetColumnSpan(rowBackground, 2);
                // A "." path with an explicit source binds the image straight to the static
                // AnimationCLS value and ignores the row's binding context.
                rowBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_RowBg));
                rowGrid.Children.Add(rowBackground);

                // The top margin of 21 and the side margins of 40 keep the name inside the
                // background art; long names are cut off at the tail instead of wrapping.
                Label tableNameLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Margin = new Thickness(40, 21, 40, 0)
                };
                Grid.SetRow(tableNameLabel, 0);
                Grid.SetColumn(tableNameLabel, 0);
                Grid.SetColumnSpan(tableNameLabel, 2);
                Span tableNameSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = 16,
                    TextColor = Color.White
                };
                tableNameSpan.SetBinding(Span.TextProperty, "TableName");
                FormattedString tableNameText = new FormattedString();
                tableNameText.Spans.Add(tableNameSpan);
                tableNameLabel.FormattedText = tableNameText;
                rowGrid.Children.Add(tableNameLabel);

                // Shares row 0 with the table name but aligns to the bottom, so the name sits at
                // the top of the row and the blinds at the bottom.
                Label blindsLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.End,
                    Margin = new Thickness(0, 0, 0, -3),
                    TextColor = Color.White,
                    FontSize = 13
                };
                Grid.SetRow(blindsLabel, 0);
                Grid.SetColumn(blindsLabel, 0);
                Grid.SetColumnSpan(blindsLabel, 2);
                // The converter runs before the string format, so the label shows "Blinds : "
                // followed by the converter's output. If the key is not found, the converter is
                // null and the raw Blinds value is formatted instead.
                blindsLabel.SetBinding(Label.TextProperty, new Binding("Blinds", converter: FindConverter("BigNumberToKMBConverter"), stringFormat: "Blinds : {0}"));
                rowGrid.Children.Add(blindsLabel);

                // Semi-transparent rounded pill behind the player count. The margins of 60 on each
                // side narrow it toward the centre of the row.
                BoxView playersBackground = new BoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = new Color(0.11372549086809158, 0.11372549086809158, 0.11372549086809158, 1D),
                    Opacity = 0.3,
                    HeightRequest = 20,
                    WidthRequest = 90,
                    Margin = new Thickness(60, -3, 60, 3),
                    CornerRadius = new CornerRadius(10)
                };
                Grid.SetRow(playersBackground, 1);
                Grid.SetColumn(playersBackground, 0);
                Grid.SetColumnSpan(playersBackground, 2);
                rowGrid.Children.Add(playersBackground);

                // Aligned to the end of column 0, so the icon ends at the centre line, right next
                // to the count.
                Image playerIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 14,
                    WidthRequest = 14,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetRow(playerIcon, 1);
                Grid.SetColumn(playerIcon, 0);
                playerIcon.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User1));
                rowGrid.Children.Add(playerIcon);

                // Starts at the beginning of column 1, and the -5 left margin pulls the text back
                // over the centre line toward the icon.
                Label playersLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start,
                    TextColor = new Color(0.3803921639919281, 1D, 0D, 1D),
                    FontSize = 10,
                    Margin = new Thickness(-5, 0, 5, 0)
                };
                Grid.SetRow(playersLabel, 1);
                Grid.SetColumn(playersLabel, 1);
                playersLabel.SetBinding(Label.TextProperty, "TotalPlayers");
                rowGrid.Children.Add(playersLabel);

                Image gameTypeIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 3, 0, -3),
                    WidthRequest = 50,
                    HeightRequest = 20
                };
                Grid.SetRow(gameTypeIcon, 1);
                Grid.SetColumn(gameTypeIcon, 0);
                Grid.SetColumnSpan(gameTypeIcon, 2);
                // Spans both columns and is centred, so it overlaps the middle of the player pill
                // area.
                gameTypeIcon.SetBinding(Image.SourceProperty, new Binding("GameID", converter: FindConverter("GameIDToGameTypeIconConverter")));
                rowGrid.Children.Add(gameTypeIcon);

                return rowGrid;
            }

            /// <summary>
            /// Returns the first match in parentValues order and then falls back to
            /// Application.Current. A resource found under the key that is not an IValueConverter
            /// yields null without searching further.
            /// </summary>
            private IValueConverter FindConverter(string key)
            {
                object value;
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // Entries that are not VisualElements are skipped, since only those expose
                        // Resources here.
                        VisualElement element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                            return value as IValueConverter;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as IValueConverter;
                // A null converter leaves the binding with no conversion.
                return null;
            }
        }
    }
}
