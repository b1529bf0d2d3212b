/*
 * Builds the row cell for one stage of a hand-history popup. The cell holds a two-row grid: row 0
 * shows the stage status, up to five card images, a hand-strength text and an amount, and row 1
 * holds a repeater that lays out the stage's "GHH" items with ActionRowTemplate. Converters are
 * looked up by key through FindConverter, which searches the given elements, then the enclosing
 * loader's parentValues, then the application resources. Each nested loader gets a parentValues
 * array with its own new elements in front, so lookups go from nearest to outermost.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class PlayerHandHistory : global::Rg.Plugins.Popup.Pages.PopupPage, global::System.IDisposable {
    private sealed partial class StageRowTemplate {
        /// <summary>
        /// Returns a fresh NativeViewCell each time the DataTemplate calls it, so no element is
        /// shared between rows.
        /// </summary>
        internal object LoadDataTemplate () {
                var cell = new global::MisaZa.NativeControls.NativeViewCell ();
                var grid = new Grid ();
                grid.Padding = new Thickness (0d);
                grid.ColumnSpacing = 0d;
                grid.RowSpacing = 0d;
                grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
                // The weights add up to 100, so each star is one percent of the row width. For
                // example, column 1 gets 24% and columns 2 to 4 get 10% each. Column 0 stays a 1%
                // gutter, since every spanning element below starts at column 1.
                foreach (var stars in new double[] { 1, 24, 10, 10, 10, 1, 10, 1, 10, 12, 10, 1 })
                    grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (stars, GridUnitType.Star) });

                var repeater = new global::MisaZa.CustomControls.RepeaterView ();
                Grid.SetRow (repeater, 1);
                Grid.SetColumn (repeater, 1);
                Grid.SetColumnSpan (repeater, 11);
                repeater.SetBinding (global::MisaZa.CustomControls.RepeaterView.ItemsSourceProperty, new Binding ("GHH"));
                // The column count is passed as the string "1", so the items stack in a single
                // column.
                repeater.SetValue (global::MisaZa.CustomControls.RepeaterView.NoOfColumnsProperty, "1");
                repeater.IsVisible = true;
                var itemLoader = new ActionRowTemplate ();
                var itemTemplate = new DataTemplate (itemLoader.LoadDataTemplate);
                // Builds the child loader's lookup chain: four new slots, then this loader's
                // parentValues. With three parent values the array holds seven entries, and the
                // parents sit at indexes 4 to 6, so the child's FindConverter checks this row's
                // elements before the outer ones. The DataTemplate in slot 0 is not a
                // VisualElement and is skipped by the search.
                var scope = new object[parentValues.Length + 4];
                Array.Copy (parentValues, 0, scope, 4, parentValues.Length);
                scope [0] = itemTemplate;
                scope [1] = repeater;
                scope [2] = grid;
                scope [3] = cell;
                itemLoader.parentValues = scope;
                // The item loader shares this loader's root.
                itemLoader.root = root;
                repeater.SetValue (global::MisaZa.CustomControls.RepeaterView.ItemTemplateProperty, itemTemplate);
                grid.Children.Add (repeater);

                // Added before the labels and images in row 0, so the grid draws them over this
                // backdrop.
                var background = new BoxView ();
                Grid.SetRow (background, 0);
                Grid.SetColumn (background, 1);
                Grid.SetColumnSpan (background, 11);
                background.BackgroundColor = Color.FromRgb (38, 38, 50);
                // Uses the same converter and parameter "0" as the amount label, so the backdrop
                // and the amount show or hide together.
                background.SetBinding (VisualElement.IsVisibleProperty, new Binding ("GameStatus", converter: FindConverter ("HHHidePreflop", grid), converterParameter: "0"));
                grid.Children.Add (background);

                var statusLabel = new Label ();
                Grid.SetRow (statusLabel, 0);
                Grid.SetColumn (statusLabel, 1);
                // Spans columns 1 to 3, which overlap the first two card images in columns 2 and
                // 3.
                Grid.SetColumnSpan (statusLabel, 3);
                statusLabel.SetBinding (Label.TextProperty, new Binding ("GameStatus", converter: FindConverter ("HHGameStatus", grid)));
                statusLabel.IsVisible = true;
                statusLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                statusLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                statusLabel.TextColor = Color.White;
                statusLabel.FontSize = 13d;
                statusLabel.Margin = new Thickness (5, 0, 0, 0);
                grid.Children.Add (statusLabel);

                // The string index tells the HHFaceCards converter which card of ActionValues to
                // show. The first three cards are centred in columns 2 to 4, and the last two are
                // start-aligned in columns 6 and 8, after the 1% spacer columns.
                grid.Children.Add (CreateCardImage (grid, 2, "0", LayoutOptions.Center));
                grid.Children.Add (CreateCardImage (grid, 3, "1", LayoutOptions.Center));
                grid.Children.Add (CreateCardImage (grid, 4, "2", LayoutOptions.Center));
                grid.Children.Add (CreateCardImage (grid, 6, "3", LayoutOptions.Start));
                grid.Children.Add (CreateCardImage (grid, 8, "4", LayoutOptions.Start));

                var strengthLabel = new Label ();
                Grid.SetRow (strengthLabel, 0);
                Grid.SetColumn (strengthLabel, 3);
                // Spans columns 3 to 8, the same area as the card images, so its visibility
                // converter decides whether the text or the cards are seen.
                Grid.SetColumnSpan (strengthLabel, 6);
                strengthLabel.SetBinding (Label.TextProperty, new Binding ("ActionValues"));
                strengthLabel.SetBinding (VisualElement.IsVisibleProperty, new Binding ("ActionValues", converter: FindConverter ("HHHandStrength", grid)));
                strengthLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                strengthLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                strengthLabel.TextColor = Color.FromRgb (240, 240, 30);
                strengthLabel.FontSize = 10d;
                strengthLabel.Margin = new Thickness (5, 0, 0, 0);
                strengthLabel.LineBreakMode = LineBreakMode.CharacterWrap;
                grid.Children.Add (strengthLabel);

                var amountLabel = new Label ();
                Grid.SetRow (amountLabel, 0);
                Grid.SetColumn (amountLabel, 9);
                Grid.SetColumnSpan (amountLabel, 2);
                // The format shows at most two decimals and no trailing zeros: 12.5 shows as
                // "12.5", 3 as "3", and 1.234 as "1.23".
                amountLabel.SetBinding (Label.TextProperty, new Binding ("ActionAmount", stringFormat: "{0:0.##}"));
                amountLabel.Margin = new Thickness (0, 0, 5, 0);
                amountLabel.SetBinding (VisualElement.IsVisibleProperty, new Binding ("GameStatus", converter: FindConverter ("HHHidePreflop", grid), converterParameter: "0"));
                amountLabel.VerticalOptions = LayoutOptions.Center;
                amountLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                amountLabel.TextColor = Color.White;
                amountLabel.FontSize = 12d;
                grid.Children.Add (amountLabel);

                cell.View = grid;
                return cell;
            }

        /// <summary>
        /// All images share row 0 and a fixed 30 by 35 size, and differ only in column, alignment
        /// and card index.
        /// </summary>
        private Image CreateCardImage (Grid grid, int column, string cardIndex, LayoutOptions horizontalOptions) {
                var image = new Image ();
                Grid.SetRow (image, 0);
                Grid.SetColumn (image, column);
                image.HeightRequest = 35d;
                image.WidthRequest = 30d;
                image.SetBinding (Image.SourceProperty, new Binding ("ActionValues", converter: FindConverter ("HHFaceCards", grid), converterParameter: cardIndex));
                image.VerticalOptions = LayoutOptions.CenterAndExpand;
                image.HorizontalOptions = horizontalOptions;
                return image;
            }

        /// <summary>
        /// Searches the listed elements first, then parentValues, in order, and returns the
        /// converter from the first VisualElement whose resources hold the key. After that it tries
        /// the application resources. If nothing is found it returns null, and the binding then
        /// passes values through unconverted. A resource under the key that is not an
        /// IValueConverter makes the cast throw.
        /// </summary>
        private IValueConverter FindConverter (string key, params object[] elements) {
                object value;
                foreach (var element in elements.Concat (parentValues)) {
                    var visual = element as VisualElement;
                    if (visual != null && visual.Resources != null && visual.Resources.TryGetValue (key, out value))
                        return (IValueConverter)value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
                    return (IValueConverter)value;
                return null;
            }
        }
    }
}
