using Xamarin.Forms;

namespace MisaZa.Views.Profile
{
    public partial class ThemeSettingPopupPage
    {
        /// <summary>Loads the cell of one table design.</summary>
        sealed class TableCellLoader
        {
            internal ThemeSettingPopupPage root;
            internal object[] parentValues;

            internal object LoadDataTemplate() => root.CreateTableItemTemplate().CreateContent();
        }

        /// <summary>Loads the cell of one face-card deck.</summary>
        sealed class FaceCardCellLoader
        {
            internal ThemeSettingPopupPage root;
            internal object[] parentValues;

            internal object LoadDataTemplate() => CreateCardCell("CardImage");
        }

        /// <summary>Loads the cell of one card back.</summary>
        sealed class BackCardCellLoader
        {
            internal ThemeSettingPopupPage root;
            internal object[] parentValues;

            internal object LoadDataTemplate() => CreateCardCell("BackCardImage");
        }

        /// <summary>
        /// Builds a card cell: the card's picture with the chosen-marker over it (shown when ImageOpacity2 is 1).
        /// </summary>
        static Grid CreateCardCell(string imagePath)
        {
            var grid = new Grid { HeightRequest = 115 };
            var cardImage = new Image { Aspect = Aspect.AspectFit, Margin = new Thickness(10) };
            cardImage.SetBinding(Image.SourceProperty, imagePath);
            grid.Children.Add(cardImage);
            var selectedImage = new Image { Source = "SelectedTableTheme", Aspect = Aspect.AspectFit };
            selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
            grid.Children.Add(selectedImage);
            return grid;
        }
    }
}
