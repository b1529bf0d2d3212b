/*
 * Builds the visual template for one row in a tournament's list of tables. The row is a dark,
 * ten-column, two-row grid wrapped in a ripple view cell. Column 1 overlays a table graphic, a
 * seated marker and the table id. Further columns hold a profile icon with a count, chips over
 * level, and a right arrow. Every visible value comes from a binding to TableID, IsPlayerSeated,
 * Cnt, TTChips or CurrentLevel on the row's binding context, so the cell stores no data itself.
 * Each call creates new view objects, so no two rows share controls.
 */
using System.Net.Http;
using MisaZa.LanguageHelpers;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using MisaZa.Views.ActionButton;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Android.OS;
using Java.Util;

namespace MisaZa.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage
    {
        private sealed partial class TableItemTemplate
        {
            /// <summary>
            /// Returns the finished cell typed as object. Layout values are parsed from strings
            /// through the Xamarin.Forms type converters, the same parsing XAML attributes get, so
            /// "2*" becomes a star GridLength of 2 and "30" an absolute 30-unit height.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The variable is typed as the base ViewCell, so the rest of the method only uses
                // the View property that every ViewCell has.
                ViewCell viewCell = new RippleViewCell();
                // Zero column and row spacing and zero padding let the star columns share the full
                // row width with no gaps. The 4-unit top and bottom margin separates consecutive
                // rows against the list background.
                Grid grid = new Grid {ColumnSpacing = 0, RowSpacing = 0, BackgroundColor = Color.FromHex("212121"), Margin = new Thickness(0, 4, 0, 4), Padding = new Thickness(0)};
                // The ten star widths are 2, 25, 5, 8, 8, 5, 25, 20, 5 and 2, a total of 105. On a
                // 420-unit-wide row each star is 4 units. Column 1 then gets 100, column 2 gets
                // 20, columns 3 and 4 get 32 each, column 6 gets 100 and column 7 gets 80.
                // Changing any width shifts the share of every other column.
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("8*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("8*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*")
                                               });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")
                                               });
                // No child is placed in column 0 or in this last column, so both 2* columns act as
                // empty side gutters. That is 8 units each in the 420-unit example.
                grid.ColumnDefinitions.Add(new ColumnDefinition
                                               {
                                                   Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")
                                               });
                // Both rows have a fixed 30-unit height, so the grid is 60 units tall plus its 8
                // units of vertical margin. Labels that span both rows are centred within those 60
                // units.
                grid.RowDefinitions.Add(new RowDefinition
                                            {
                                                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
                                            });
                grid.RowDefinitions.Add(new RowDefinition
                                            {
                                                Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
                                            });
                // The table graphic fills column 1 across both rows. The seated marker and table
                // id label that follow sit in the same cell. Because they are added after it, they
                // are drawn above it.
                Image tableImage = new Image
                                      {
                                          Source = (ImageSource)
                                              new ImageSourceConverter().ConvertFromInvariantString(
                                                  "Tournamenttable"),
                                          HorizontalOptions = LayoutOptions.CenterAndExpand,
                                          VerticalOptions = LayoutOptions.CenterAndExpand
                                      };
                Grid.SetRow(tableImage, 0);
                Grid.SetRowSpan(tableImage, 2);
                Grid.SetColumn(tableImage, 1);
                grid.Children.Add(tableImage);
                // End and Start options with a 15x15 request pin this small icon to the top-right
                // corner of column 1, over the table graphic.
                Image seatedImage = new Image
                                      {
                                          Source =
                                              (ImageSource)
                                              new ImageSourceConverter().ConvertFromInvariantString(
                                                  "RunningTurney"),
                                          HorizontalOptions = LayoutOptions.End,
                                          VerticalOptions = LayoutOptions.Start,
                                          WidthRequest = 15.0,
                                          HeightRequest = 15.0
                                      };
                Grid.SetRow(seatedImage, 0);
                Grid.SetRowSpan(seatedImage, 2);
                Grid.SetColumn(seatedImage, 1);
                // Visibility follows the row's IsPlayerSeated value, so this property needs to be
                // a boolean for the marker to show or hide correctly.
                seatedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPlayerSeated"));
                grid.Children.Add(seatedImage);
                // Centred over the table graphic. Its 3-unit left and 5-unit bottom margins nudge
                // the id slightly right and up within the graphic.
                Label tableIdLabel = new Label
                                      {
                                          FontSize =
                                              (double)
                                              new FontSizeConverter().ConvertFromInvariantString("10"),
                                          TextColor = Color.White,
                                          VerticalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Center"),
                                          HorizontalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Center"),
                                          Margin = new Thickness(3, 0, 0, 5)
                                      };
                Grid.SetRow(tableIdLabel, 0);
                Grid.SetRowSpan(tableIdLabel, 2);
                Grid.SetColumn(tableIdLabel, 1);
                // The id text is whatever TableID holds. A long value gets no wrap or truncation
                // setting here, so it is limited only by the width of column 1.
                tableIdLabel.SetBinding(Label.TextProperty, new Binding("TableID"));
                grid.Children.Add(tableIdLabel);
                // StartAndExpand keeps the icon against the left edge of the narrow column 2, next
                // to the count label that begins in column 3.
                Image profileImage = new Image
                                      {
                                          Source =
                                              (ImageSource)
                                              new ImageSourceConverter().ConvertFromInvariantString(
                                                  "ProfileTourney"),
                                          HorizontalOptions = LayoutOptions.StartAndExpand,
                                          VerticalOptions = LayoutOptions.CenterAndExpand
                                      };
                Grid.SetRow(profileImage, 0);
                Grid.SetRowSpan(profileImage, 2);
                Grid.SetColumn(profileImage, 2);
                grid.Children.Add(profileImage);
                // This label spans both rows and columns 3 and 4, 64 units in the 420-unit
                // example. It shows Cnt left-aligned with a 4-unit gap after the profile icon.
                Label countLabel = new Label
                                      {
                                          FontSize =
                                              (double)
                                              new FontSizeConverter().ConvertFromInvariantString("14"),
                                          TextColor = Color.White,
                                          VerticalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Center"),
                                          HorizontalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Start"),
                                          Margin = new Thickness(4, 0, 0, 0)
                                      };
                Grid.SetRow(countLabel, 0);
                Grid.SetRowSpan(countLabel, 2);
                Grid.SetColumn(countLabel, 3);
                Grid.SetColumnSpan(countLabel, 2);
                countLabel.SetBinding(Label.TextProperty, new Binding("Cnt"));
                grid.Children.Add(countLabel);
                // Top-row chip icon in column 5. Its 2-unit top margin and -2 bottom margin shift
                // it down 2 units to match the chips label's margins, so icon and text stay level.
                Image chipImage = new Image
                                      {
                                          Source =
                                              (ImageSource)
                                              new ImageSourceConverter().ConvertFromInvariantString("chip"),
                                          HorizontalOptions = LayoutOptions.CenterAndExpand,
                                          VerticalOptions = LayoutOptions.CenterAndExpand,
                                          Margin = new Thickness(0, 2, 0, -2)
                                      };
                Grid.SetRow(chipImage, 0);
                Grid.SetColumn(chipImage, 5);
                grid.Children.Add(chipImage);
                // Spans columns 6 and 7, 180 units in the example, for the top-row chip value.
                // NoWrap keeps the text on one line so a long value cannot grow into the second
                // row. The vertical margins match the chip icon.
                Label chipsLabel = new Label
                                      {
                                          FontSize =
                                              (double)
                                              new FontSizeConverter().ConvertFromInvariantString("14"),
                                          TextColor = Color.White,
                                          VerticalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Center"),
                                          HorizontalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Start"),
                                          Margin = new Thickness(4, 2, 0, -2),
                                          LineBreakMode = LineBreakMode.NoWrap
                                      };
                Grid.SetRow(chipsLabel, 0);
                Grid.SetColumn(chipsLabel, 6);
                Grid.SetColumnSpan(chipsLabel, 2);
                // The label shows TTChips exactly as bound. No formatting or converter is applied
                // here, so any number formatting has to happen in the bound property.
                chipsLabel.SetBinding(Label.TextProperty, new Binding("TTChips"));
                grid.Children.Add(chipsLabel);
                // Bottom-row label whose margins mirror the chips label with -2 on top and 2 on
                // the bottom. This pulls the level text up 2 units toward the chips line.
                Label levelLabel = new Label
                                      {
                                          FontSize =
                                              (double)
                                              new FontSizeConverter().ConvertFromInvariantString("14"),
                                          TextColor = Color.White,
                                          VerticalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Center"),
                                          HorizontalTextAlignment =
                                              (TextAlignment)
                                              new TextAlignmentConverter().ConvertFromInvariantString(
                                                  "Start"),
                                          Margin = new Thickness(4, -2, 0, 2),
                                          LineBreakMode = LineBreakMode.NoWrap
                                      };
                // Starting at column 5 and spanning three columns, the level text runs from under
                // the chip icon across columns 5 to 7. Its span is therefore wider than the chips
                // label above it.
                Grid.SetRow(levelLabel, 1);
                Grid.SetColumn(levelLabel, 5);
                Grid.SetColumnSpan(levelLabel, 3);
                levelLabel.SetBinding(Label.TextProperty, new Binding("CurrentLevel"));
                grid.Children.Add(levelLabel);
                // The arrow sits centred in column 8, spanning both rows, as the row's trailing
                // indicator.
                Image arrowImage = new Image
                                      {
                                          VerticalOptions = LayoutOptions.Center,
                                          HorizontalOptions = LayoutOptions.Center,
                                          Source =
                                              (ImageSource)
                                              new ImageSourceConverter().ConvertFromInvariantString(
                                                  "IconrightArrow")
                                      };
                Grid.SetRow(arrowImage, 0);
                Grid.SetRowSpan(arrowImage, 2);
                Grid.SetColumn(arrowImage, 8);
                grid.Children.Add(arrowImage);
                // The grid becomes the cell's content only after all children are attached.
                viewCell.View = grid;
                return viewCell;
            }
        }
    }
}
