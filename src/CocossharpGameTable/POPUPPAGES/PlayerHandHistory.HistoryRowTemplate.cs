/*
 * Builds in code the row layout for a hand-history list: a NativeViewCell wrapping a grid with a
 * background image, seven player card images, five open card images and small text labels bound to
 * each row's data. LoadDataTemplate assembles the grid. It delegates the card images to
 * CreatePlayerCard and CreateOpenCard, which both produce 33x46 images bound by property path.
 * FindCardConverter supplies the converter used on the open cards. It searches the owning page's
 * resources first, then the application's. The stored page reference is the class's only state,
 * and it is read just for that lookup.
 */
using System;
using MisaZa.NativeControls;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        private sealed class HandHistoryCellTemplate
        {
            /// <summary>
            /// Resource key looked up at page level first, then at application level.
            /// </summary>
            private const string CardConverterKey = "cardConverter";

            /// <summary>
            /// May be null; FindCardConverter checks it before reading Resources.
            /// </summary>
            private readonly PlayerHandHistory page;

            public HandHistoryCellTemplate(PlayerHandHistory page)
            {
                this.page = page;
            }

            /// <summary>
            /// Each call builds a new grid and cell, so no view instance is shared between rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var clubGrid = new Grid
                {
                    StyleId = "ClubGrid",
                    ColumnSpacing = 0d,
                    RowSpacing = 0d,
                    Padding = new Thickness(0d)
                };

                // The star weights sum to 1+15+20+5+12*5+3 = 104, so column 1 gets 15/104 of the
                // width, column 2 gets 20/104, and each open-card column 4 to 8 gets 12/104.
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
                clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                // Every child is placed in row 0 (82 units high); row 1 stays empty and acts as a
                // 3-unit gap below each row.
                clubGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(82) });
                clubGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3) });

                var background = new Image
                {
                    Aspect = Aspect.Fill,
                    Source = ImageSource.FromFile("HandCardsBG"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(5d, 5d, 5d, 5d)
                };
                // Spanning all ten columns puts the background behind the whole row, and adding it
                // first keeps the later children drawn above it.
                Grid.SetRow(background, 0);
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 10);
                clubGrid.Children.Add(background);

                // The three column-1 cards fan out by left margins of 2, 15 and 28 with matching
                // negative right margins, which moves each centered image right by that amount
                // without shrinking its slot.
                clubGrid.Children.Add(CreatePlayerCard(1, "MyCard1", new Thickness(2d, 0d, -2d, 0d), 0d));

                var myCard2 = CreatePlayerCard(1, "MyCard2", new Thickness(15d, 0d, -15d, 0d), 0d);
                myCard2.IsVisible = true;
                clubGrid.Children.Add(myCard2);

                var myCard3 = CreatePlayerCard(1, "MyCard3", new Thickness(28d, 0d, -28d, 0d), 0d);
                myCard3.IsVisible = true;
                clubGrid.Children.Add(myCard3);

                // For column 2, the TranslationX of -12 is applied after layout, so MyCard4 ends
                // up at 1.5-12 = -10.5 and MyCard5 at 14.5-12 = 2.5. MyCard6 and MyCard7 use
                // unequal left and right margins instead of a translation.
                clubGrid.Children.Add(CreatePlayerCard(2, "MyCard4", new Thickness(1.5, 0d, -1.5, 0d), -12d));
                clubGrid.Children.Add(CreatePlayerCard(2, "MyCard5", new Thickness(14.5, 0d, -14.5, 0d), -12d));
                clubGrid.Children.Add(CreatePlayerCard(2, "MyCard6", new Thickness(18.5, 0d, -14.5, 0d), 0d));
                clubGrid.Children.Add(CreatePlayerCard(2, "MyCard7", new Thickness(22d, 0d, -35d, 0d), 0d));

                // Looked up once and shared by all five open-card bindings; if it is null, those
                // bindings pass the bound values through unconverted.
                var cardConverter = FindCardConverter();
                clubGrid.Children.Add(CreateOpenCard(4, "OpenCard1", cardConverter));
                clubGrid.Children.Add(CreateOpenCard(5, "OpenCard2", cardConverter));
                clubGrid.Children.Add(CreateOpenCard(6, "OpenCard3", cardConverter));
                clubGrid.Children.Add(CreateOpenCard(7, "OpenCard4", cardConverter));
                clubGrid.Children.Add(CreateOpenCard(8, "OpenCard5", cardConverter));

                var handNumberLabel = new Label
                {
                    TextColor = Color.White,
                    FontSize = 8d,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    Margin = new Thickness(10d, 5d, 0d, 0d)
                };
                // The string format wraps the bound value, so a HandNumber of 123 shows as "Hands
                // ID: 123".
                handNumberLabel.SetBinding(Label.TextProperty, new Binding("HandNumber", stringFormat: "Hands ID: {0}"));
                Grid.SetRow(handNumberLabel, 0);
                Grid.SetColumn(handNumberLabel, 0);
                Grid.SetColumnSpan(handNumberLabel, 10);
                clubGrid.Children.Add(handNumberLabel);

                var playerNameLabel = new Label
                {
                    TextColor = Color.White,
                    FontSize = 8d,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.Start,
                    Margin = new Thickness(10d, 0d, 0d, 6d)
                };
                playerNameLabel.SetBinding(Label.TextProperty, new Binding("PlayerName"));
                Grid.SetRow(playerNameLabel, 0);
                Grid.SetColumn(playerNameLabel, 0);
                // Spanning columns 0 to 5 limits the name to 1+15+20+5+12+12 = 65 of the 104
                // stars.
                Grid.SetColumnSpan(playerNameLabel, 6);
                clubGrid.Children.Add(playerNameLabel);

                // This label and the result label below have fixed empty text and no binding in
                // this template.
                var centerLabel = new Label
                {
                    Text = "",
                    TextColor = Color.White,
                    FontSize = 8d,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0d, 0d, 0d, 5d)
                };
                Grid.SetRow(centerLabel, 0);
                Grid.SetColumn(centerLabel, 0);
                Grid.SetColumnSpan(centerLabel, 10);
                clubGrid.Children.Add(centerLabel);

                var resultLabel = new Label
                {
                    Text = "",
                    TextColor = Color.FromRgb(245, 99, 96),
                    FontSize = 8d,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0d, 0d, 10d, 5d)
                };
                Grid.SetRow(resultLabel, 0);
                Grid.SetColumn(resultLabel, 0);
                Grid.SetColumnSpan(resultLabel, 10);
                clubGrid.Children.Add(resultLabel);

                var cell = new NativeViewCell();
                cell.View = clubGrid;
                return cell;
            }

            /// <summary>
            /// Places a bound card image in row 0 of the given column; the binding has no
            /// converter, so the property at path must already hold a value usable as an image
            /// source.
            /// </summary>
            private static Image CreatePlayerCard(int column, string path, Thickness margin, double translationX)
            {
                var image = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    WidthRequest = 33d,
                    HeightRequest = 46d,
                    Margin = margin
                };
                // A zero translation leaves the default untouched, so only the cards that pass a
                // nonzero value are shifted.
                if (translationX != 0d)
                {
                    image.TranslationX = translationX;
                }
                image.SetBinding(Image.SourceProperty, new Binding(path));
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, column);
                return image;
            }

            /// <summary>
            /// Open cards take no margin or translation and sit one per column; the converter may
            /// be null, which makes the binding a plain path binding.
            /// </summary>
            private static Image CreateOpenCard(int column, string path, IValueConverter converter)
            {
                var image = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    WidthRequest = 33d,
                    HeightRequest = 46d
                };
                image.SetBinding(Image.SourceProperty, new Binding(path, converter: converter));
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, column);
                return image;
            }

            /// <summary>
            /// Returns the first match under CardConverterKey, or null when neither dictionary has
            /// it. If the page holds the key with a value that is not an IValueConverter, null is
            /// returned and the application resources are not searched.
            /// </summary>
            private IValueConverter FindCardConverter()
            {
                object value;
                if (page != null && page.Resources != null && page.Resources.TryGetValue(CardConverterKey, out value))
                {
                    return value as IValueConverter;
                }
                // Application.Current can be null, for example outside a running app, hence the
                // checks before reading its Resources.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(CardConverterKey, out value))
                {
                    return value as IValueConverter;
                }
                return null;
            }
        }
    }
}
