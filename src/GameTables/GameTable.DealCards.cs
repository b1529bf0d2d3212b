/*
 * Builds ten identical, fully transparent card images and stacks them all in the same spot of the
 * page's main grid. Each image takes its picture from a "TableDealCard" binding on its inherited
 * binding context and is stored in its own field, DealCards1 to DealCards10, so other members of
 * the class can reach it. The images are all centred over the first two rows of the first column,
 * and because they share that cell, later additions draw above earlier ones. The method creates
 * the images but starts no animation.
 */
namespace MisaZa.Views.GameTables {
    public partial class GameTable : Xamarin.Forms.ContentPage, System.IDisposable {

        /// <summary>
        /// Each call builds ten new Image objects and appends them to MainGridLayout, so
        /// MainGridLayout must already exist. A second call adds ten more children and points the
        /// fields at the new set, while the earlier images stay in the grid.
        /// </summary>
        public void DealCards() {
            // The images are 32 by 47 with Opacity 0 and no translation, so each starts invisible
            // and centred in its cell. Any later change to TranslationX or TranslationY is an
            // offset from that centre.
            this.DealCards1 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            // With source set to null the binding resolves against the image's BindingContext,
            // which it inherits once it is added to the grid. All ten images bind the same
            // "TableDealCard" path, so they always show the same picture.
            DealCards1.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards1, 0);
            // A row span of 2 centres the image over the combined height of rows 0 and 1 rather
            // than over row 0 alone, so every image sits at the same point between the two rows.
            Xamarin.Forms.Grid.SetRowSpan(DealCards1, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards1, 0);
            // The fields are set before the images are added to the grid. After this line the
            // image is part of the layout and inherits the grid's binding context.
            MainGridLayout.Children.Add(DealCards1);
            // The same setup as DealCards1 is repeated for each later field, with only the field
            // name changing. Adding them in order 1 to 10 sets their drawing order in the shared
            // cell.
            this.DealCards2 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards2.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards2, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards2, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards2, 0);
            MainGridLayout.Children.Add(DealCards2);
            this.DealCards3 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards3.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards3, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards3, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards3, 0);
            MainGridLayout.Children.Add(DealCards3);
            this.DealCards4 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards4.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards4, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards4, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards4, 0);
            MainGridLayout.Children.Add(DealCards4);
            this.DealCards5 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards5.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards5, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards5, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards5, 0);
            MainGridLayout.Children.Add(DealCards5);
            this.DealCards6 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards6.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards6, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards6, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards6, 0);
            MainGridLayout.Children.Add(DealCards6);
            this.DealCards7 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards7.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards7, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards7, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards7, 0);
            MainGridLayout.Children.Add(DealCards7);
            this.DealCards8 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards8.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards8, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards8, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards8, 0);
            MainGridLayout.Children.Add(DealCards8);
            this.DealCards9 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards9.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards9, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards9, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards9, 0);
            MainGridLayout.Children.Add(DealCards9);
            this.DealCards10 = new Xamarin.Forms.Image {HorizontalOptions = Xamarin.Forms.LayoutOptions.Center, VerticalOptions = Xamarin.Forms.LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0};
            DealCards10.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("TableDealCard", source: null));
            Xamarin.Forms.Grid.SetRow(DealCards10, 0);
            Xamarin.Forms.Grid.SetRowSpan(DealCards10, 2);
            Xamarin.Forms.Grid.SetColumn(DealCards10, 0);
            // DealCards10 is the last child added, so it draws above the other nine wherever they
            // overlap.
            MainGridLayout.Children.Add(DealCards10);
        }
    }
}
