/*
 * Builds in code the view for one row of a history list. Four white labels are bound to the row's
 * TYPE, Amount, DATE and REFERENCE values and set side by side in a one-row, four-column grid,
 * with a thin divider drawn along the bottom. The date binding looks up its converter by key
 * through FindResource. FindResource searches the VisualElements in parentValues, then the
 * application resources, so parentValues must be set before LoadDataTemplate runs if page-level
 * resources are to be found.
 */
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
            /// <summary>
            /// Searched in array order and the first element holding the key wins; entries that are
            /// not VisualElements are skipped.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Each call builds a new, separate set of views. The bindings take their values from
            /// whatever BindingContext the returned grid is given.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Binding TYPE = new Binding
                {

                    Path = "TYPE"
                };
                Label lblType = new Label();
                lblType.SetBinding(Label.TextProperty, TYPE);
               
                lblType.FontSize = 11;
                lblType.TextColor = Xamarin.Forms.Color.White;
                lblType.HorizontalOptions = LayoutOptions.CenterAndExpand;
                lblType.VerticalOptions = LayoutOptions.CenterAndExpand;
                // With a numeric value the format gives two decimals, so 12.5 shows as "12.50".
                Binding AMOUNT = new Binding
                {
                    StringFormat = "{0:0.00}",
                    Path = "Amount"
                };
                Label lblAmount = new Label();
                lblAmount.SetBinding(Label.TextProperty, AMOUNT);
                lblAmount.TextColor = Xamarin.Forms.Color.White;
              
                lblAmount.FontSize = 11;
                lblAmount.HorizontalOptions = LayoutOptions.StartAndExpand;
                lblAmount.VerticalOptions = LayoutOptions.CenterAndExpand;

                // If the key is not found, the converter is null and the raw DATE value is
                // formatted directly. The escaped colons stay literal in the custom format, and tt
                // adds the culture's AM/PM marker.
                Binding MADE_ON = new Binding
                {
                    Converter = FindResource("utcdateTimeToDateConverter") as IValueConverter,
                    StringFormat = "{0:MMM dd, yyyy - hh\\:mm tt}",
                    Path = "DATE"
                };
                Label lblDate = new Label();
                lblDate.SetBinding(Label.TextProperty, MADE_ON);
                lblDate.TextColor = Xamarin.Forms.Color.White;
                lblDate.FontSize = 10;
                lblDate.VerticalOptions = LayoutOptions.CenterAndExpand;

                Binding Ref = new Binding
                {
                   
                    Path = "REFERENCE"
                };
                Label lblReference = new Label();

                lblReference.SetBinding(Label.TextProperty, Ref);

                lblReference.HorizontalOptions = LayoutOptions.StartAndExpand;

                lblReference.TextColor = Xamarin.Forms.Color.White;
             
                lblReference.FontSize = 10;
                // Long references wrap to at most three lines instead of growing the row without
                // limit.
                lblReference.MaxLines = 3;
                lblReference.VerticalOptions = LayoutOptions.CenterAndExpand;

                  
  
               
                // Column 2 is a fixed 60 units and the others share the rest 20:20:35. For
                // example, 150 units left over give 40, 40 and 70.
                Grid child = new Grid()
                {

                    ColumnDefinitions = new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("20*,20*,60,35*") as Xamarin.Forms.ColumnDefinitionCollection,
                    RowDefinitions= new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("55*") as Xamarin.Forms.RowDefinitionCollection,
                    Margin = new Thickness(2),
                };

                // With no column set, lblType stays in column 0.
                child.Children.Add(lblType);
                Grid.SetColumn(lblAmount, 1);
                Grid.SetRow(lblAmount, 0);
                child.Children.Add(lblAmount);
                Grid.SetColumn(lblDate, 2);
                child.Children.Add(lblDate);
                Grid.SetColumn(lblReference, 3);
                child.Children.Add(lblReference);

                // VerticalOptions End puts the divider at the bottom of the single row, in the
                // same cell area as the labels.
                Xamarin.Forms.BoxView line = new Xamarin.Forms.BoxView
                {
                    HeightRequest = 1,
                    Opacity = 0.7,
                    BackgroundColor = Xamarin.Forms.Color.DarkSlateGray,
                    VerticalOptions=LayoutOptions.End
                };
                // Spanning all 4 columns makes the divider run the full width of the row.
                Grid.SetColumnSpan(line, 4);

                child.Children.Add(line);

                return child;
            }

            /// <summary>
            /// Returns null when no source has the key.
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
                // Application resources are checked only after every parent misses, so a parent
                // resource with the same key overrides them.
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
