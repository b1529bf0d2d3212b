/*
 * Builds, in code, the row cell for a list of hand winners in a popup page. LoadDataTemplate
 * returns a ViewCell holding a one-row, four-column grid: hand ID, winner name, pot value, and up
 * to seven card images. All values come through bindings on the row's data item. Converters are
 * looked up by key through FindResource, which searches the page's resources before the
 * application's.
 */
namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    using System.Globalization;
    using Xamarin.Forms;

    public partial class SelectHandForVisualizer : global::Rg.Plugins.Popup.Pages.PopupPage
    {
        private sealed partial class WinnerRowTemplate
        {
            /// <summary>
            /// Each call builds a fresh, independent cell tree, so no views are shared between
            /// rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();
                // The page's handler is attached to every cell this template creates, so it runs
                // for each row as it appears.
                viewCell.Appearing += root.Cell_OnAppearing;

                var grid = new Grid
                {
                    RowSpacing = 0d,
                    ColumnSpacing = 0d
                };
                // Star widths split the row in the ratio 20:25:20:42 out of 107. For example, a
                // 321-unit-wide row gives columns of 60, 75, 60 and 126.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

                var handIdLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(4d, 0d, 2d, 0d),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(handIdLabel, 0);
                Grid.SetColumn(handIdLabel, 0);
                handIdLabel.SetBinding(Label.TextProperty, new Binding("HandID"));
                grid.Children.Add(handIdLabel);

                var winnerNameLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0d, 0d, 2d, 0d),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(winnerNameLabel, 0);
                Grid.SetColumn(winnerNameLabel, 1);
                winnerNameLabel.SetBinding(Label.TextProperty, new Binding("WinnerName"));
                grid.Children.Add(winnerNameLabel);

                var potValueLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0d, 0d, 2d, 0d),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(potValueLabel, 0);
                Grid.SetColumn(potValueLabel, 2);
                // If the key is found in neither resource dictionary, the cast yields null and the
                // binding runs with no converter. The "0.##" format prints a number with at most
                // two decimals, so 3.456 shows as "3.46" and 3.0 as "3".
                potValueLabel.SetBinding(Label.TextProperty, new Binding(
                    "PotValue",
                    converter: (IValueConverter)FindResource("BigNumberToKMBConverter"),
                    stringFormat: "{0:0.##}"));
                grid.Children.Add(potValueLabel);

                var cardsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 1d,
                    FlowDirection = FlowDirection.MatchParent,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(cardsLayout, 0);
                Grid.SetColumn(cardsLayout, 3);

                // Both converters are resolved once, before the loop, so all seven images share
                // the same converter instances.
                var faceCardsConverter = (IValueConverter)FindResource("HHFaceCards");
                var faceCardsVisibilityConverter = (IValueConverter)FindResource("HHFaceCardsVisibility");

                // The first two cards are always shown; the rest only when the converter says so.
                for (int index = 0; index < 7; index++)
                {
                    // Invariant culture keeps the parameters as the plain strings "0" through "6"
                    // under any locale. Each image passes its own index to the converters, which
                    // receive the whole WinnerCards value.
                    string parameter = index.ToString(CultureInfo.InvariantCulture);
                    var cardImage = new Image
                    {
                        HeightRequest = 20d,
                        WidthRequest = 15d,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    cardImage.SetBinding(Image.SourceProperty, new Binding(
                        "WinnerCards",
                        converter: faceCardsConverter,
                        converterParameter: parameter));
                    // Images at index 0 and 1 get no IsVisible binding, so they keep the default
                    // visibility.
                    if (index >= 2)
                    {
                        cardImage.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                            "WinnerCards",
                            converter: faceCardsVisibilityConverter,
                            converterParameter: parameter));
                    }
                    cardsLayout.Children.Add(cardImage);
                }

                // The stack is added only after all seven images are in place, and the grid is set
                // as the cell's view last.
                grid.Children.Add(cardsLayout);
                viewCell.View = grid;
                return viewCell;
            }

            /// <summary>
            /// The page's own resources are searched first, so a key defined there shadows an
            /// application-level key with the same name. Null checks let the lookup work before
            /// resources or the application exist. Null is returned when neither dictionary holds
            /// the key.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                return null;
            }
        }
    }
}
