/*
 * Builds the item template for a list of table themes. Each item is a grid with the theme picture,
 * a selection marker drawn over the same cell, and the theme name beneath it. All three views get
 * their content from bindings on the item's binding context, so the template keeps no state of its
 * own.
 */
using Xamarin.Forms;

namespace MisaZa.Views.Profile
{
    public partial class ThemeSettingPopupPage
    {
        private DataTemplate CreateTableItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // Fixed rows of 2.5 and 10 pad the top, the 130 row holds the pictures and the 30
                // row holds the name. Star columns in the ratio 2.5:75:20:2.5 add up to 100, so
                // each outer column takes 2.5% of the width as a side margin.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(2.5) },
                        new RowDefinition { Height = new GridLength(10) },
                        new RowDefinition { Height = new GridLength(130) },
                        new RowDefinition { Height = new GridLength(30) },
                        new RowDefinition { Height = new GridLength(2.5) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(75, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) }
                    }
                };

                var tableImage = new Image
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(10)
                };
                // The 10-unit margin insets the theme picture inside the cell that it shares with
                // the selection marker.
                tableImage.SetBinding(Image.SourceProperty, "TableImage");
                Grid.SetRow(tableImage, 2);
                Grid.SetColumn(tableImage, 1);
                Grid.SetColumnSpan(tableImage, 2);
                grid.Children.Add(tableImage);

                // This image sits in the same row and columns as tableImage and is added after it,
                // so it draws on top. Its visibility is bound to ImageOpacity2, which must
                // therefore supply a boolean.
                var selectedImage = new Image
                {
                    Source = "SelectedTableTheme",
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                Grid.SetRow(selectedImage, 2);
                Grid.SetColumn(selectedImage, 1);
                Grid.SetColumnSpan(selectedImage, 2);
                selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
                grid.Children.Add(selectedImage);

                // Spanning columns 1 and 2, like the images, centres the name under the picture.
                var nameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromHex("#F7C639"),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 13,
                    Margin = new Thickness(0, 0, 0, 10)
                };
                Grid.SetRow(nameLabel, 3);
                Grid.SetColumn(nameLabel, 1);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, "TableDisplayName");
                grid.Children.Add(nameLabel);

                return grid;
            });
        }
    }
}
