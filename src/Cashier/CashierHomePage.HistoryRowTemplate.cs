using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        

        private sealed partial class HistoryRowTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// Builds a fresh Grid with its own labels and bindings on every call, so rows share no
            /// views.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Binding TYPE = new Binding
                {

                    Path = "TYPE"
                };
                Label lb1 = new Label();
                lb1.SetBinding(Label.TextProperty, TYPE);
               
                lb1.FontSize = 11;
                // Red, green, blue and alpha all at 1 give opaque white.
                lb1.TextColor = new Xamarin.Forms.Color(1, 1, 1, 1);
                lb1.HorizontalOptions = LayoutOptions.CenterAndExpand;
                lb1.VerticalOptions = LayoutOptions.CenterAndExpand;
                // "0.00" always shows two decimals and rounds, so 12.5 shows "12.50" and 3.456
                // shows "3.46".
                Binding MADE_BY = new Binding
                {
                    StringFormat = "{0:0.00}",
                    Path = "Amount"
                };
                Label lb2 = new Label();
                lb2.SetBinding(Label.TextProperty, MADE_BY);
                lb2.TextColor = new Xamarin.Forms.Color(1, 1, 1, 1);
              
                lb2.FontSize = 11;
                lb2.HorizontalOptions = LayoutOptions.StartAndExpand;
                lb2.VerticalOptions = LayoutOptions.CenterAndExpand;

                // A null converter from a failed lookup leaves the raw DATE value unconverted. The
                // colon is escaped because it sits inside a custom format; hh is 12-hour and tt
                // adds AM or PM.
                Binding MADE_ON = new Binding
                {
                    Converter = FindResource("utcdateTimeToDateConverter") as IValueConverter,
                    StringFormat = "{0:MMM dd, yyyy - hh\\:mm tt}",
                    Path = "DATE"
                };
                Label lb3 = new Label();
                lb3.SetBinding(Label.TextProperty, MADE_ON);
                lb3.TextColor = new Xamarin.Forms.Color(1, 1, 1, 1);
                lb3.FontSize = 10;
                lb3.VerticalOptions = LayoutOptions.CenterAndExpand;

                Binding Ref = new Binding
                {
                   
                    Path = "REFERENCE"
                };
                Label lb4 = new Label();

                lb4.SetBinding(Label.TextProperty, Ref);

                lb4.HorizontalOptions = LayoutOptions.StartAndExpand;

                lb4.TextColor = new Xamarin.Forms.Color(1, 1, 1, 1);
             
                lb4.FontSize = 10;
                // Longer references are cut at three lines.
                lb4.MaxLines = 3;
                lb4.VerticalOptions = LayoutOptions.CenterAndExpand;

                  
  
               
                // The third column is a fixed 60 units wide; the other three split the remaining
                // width 20:20:35. Everything sits in the single row.
                Grid child = new Grid()
                {

                    ColumnDefinitions = new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("20*,20*,60,35*") as Xamarin.Forms.ColumnDefinitionCollection,
                    RowDefinitions= new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("55*") as Xamarin.Forms.RowDefinitionCollection,
                    Margin = new Thickness(2),
                };

                // With no column set, lb1 stays in column 0.
                child.Children.Add((View)lb1);
                Grid.SetColumn(lb2, 1);
                Grid.SetRow(lb2, 0);
                child.Children.Add((View)lb2);
                Grid.SetColumn(lb3, 2);
                child.Children.Add((View)lb3);
                Grid.SetColumn(lb4, 3);
                child.Children.Add((View)lb4);

                Xamarin.Forms.BoxView line = new Xamarin.Forms.BoxView
                {
                    HeightRequest = 1,
                    Opacity = 0.7,
                    BackgroundColor = Xamarin.Forms.Color.DarkSlateGray,
                    VerticalOptions=LayoutOptions.End
                };
                // The divider spans all four columns in row 0 and is pinned to the bottom, so it
                // overlays the bottom of the row instead of taking its own row. It is added last
                // so it draws above the labels.
                Grid.SetColumnSpan(line, 4);

                child.Children.Add((View)line);

                return (object)child;
            }

            /// <summary>
            /// Looks the key up in each element of parentValues in array order and returns the
            /// first match, then falls back to Application resources; returns null when nothing
            /// matches.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (parentValues != null)
                {
                    foreach (VisualElement parent in parentValues.OfType<VisualElement>())
                    {
                        if (parent.Resources != null && parent.Resources.TryGetValue(key, out value))
                            return value;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }
        }

        private sealed partial class TemplateScope
        {
            internal object[] parentValues;
            internal CashierHomePage root;
        }
    }
}
