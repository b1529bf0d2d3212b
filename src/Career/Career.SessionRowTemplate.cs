/*
 * Builds the visual for one row of a session list: a cell holding a grid of four equal columns and
 * a single fixed-height row, with one centred label per column bound to StartDate, Sessionid,
 * HandsCount and Balance. The date text and the balance colour go through value converters that
 * ProvideStaticResource looks up by key. For each lookup it passes the binding, its label, the
 * grid and the cell, ordered from innermost to outermost, together with the name scope and a line
 * and position. Each lookup result is cast to IValueConverter before it is assigned.
 */
namespace MisaZa.Views.Career
{
	public partial class Career : global::Xamarin.Forms.ContentPage
	{
		private sealed partial class SessionRowTemplate
		{
			/// <summary>
			/// Each call builds a new cell and a new element tree, so rows share no label or
			/// binding objects. The cell is fully built before it is returned.
			/// </summary>
			internal object LoadDataTemplate() {
				var nativeViewCell = new global::MisaZa.NativeControls.NativeViewCell();
				var nameScope = new global::Xamarin.Forms.Internals.NameScope();
				// The same name scope is attached to the cell and passed to both converter lookups
				// below.
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(nativeViewCell, nameScope);
				var grid = new global::Xamarin.Forms.Grid {
					RowSpacing = 0,
					ColumnSpacing = 0,
					Padding = new global::Xamarin.Forms.Thickness(0d)
				};
				var dateColumn = new global::Xamarin.Forms.ColumnDefinition();
				// Star widths are relative weights, so four equal "25*" columns each take a
				// quarter of the row. On a 400-unit-wide row each column is 100 wide. Changing one
				// weight to "50*" would give that column 50/125 of the width, or 160 units.
				dateColumn.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*"));
				grid.ColumnDefinitions.Add(dateColumn);
				var sessionColumn = new global::Xamarin.Forms.ColumnDefinition();
				sessionColumn.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*"));
				grid.ColumnDefinitions.Add(sessionColumn);
				var handsColumn = new global::Xamarin.Forms.ColumnDefinition();
				handsColumn.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*"));
				grid.ColumnDefinitions.Add(handsColumn);
				var balanceColumn = new global::Xamarin.Forms.ColumnDefinition();
				balanceColumn.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*"));
				grid.ColumnDefinitions.Add(balanceColumn);
				var row = new global::Xamarin.Forms.RowDefinition();
				// "35" is an absolute height rather than a star or Auto value, so every row is 35
				// units tall whatever its text size.
				row.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("35"));
				grid.RowDefinitions.Add(row);
				var dateLabel = new global::Xamarin.Forms.Label();
				var dateBinding = new global::Xamarin.Forms.Binding();
				// The converter is resolved while the template is built and is assigned before
				// Path is set and before SetBinding. The target array runs from the binding out to
				// the cell, which gives the lookup its chain of parent objects.
				dateBinding.Converter = (global::Xamarin.Forms.IValueConverter)ProvideStaticResource("ReportDateAndTime", new object[] {
					dateBinding,
					dateLabel,
					grid,
					nativeViewCell
				}, nameScope, 330, 56);
				// The converter receives "Date" as its parameter along with the StartDate value.
				dateBinding.ConverterParameter = "Date";
				dateBinding.Path = "StartDate";
				dateLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, dateBinding);
				// Three labels use a fixed white text colour; only the balance label binds its
				// colour.
				dateLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.White);
				dateLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
				dateLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
				dateLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				dateLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				dateLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("12"));
				grid.Children.Add(dateLabel);
				var sessionLabel = new global::Xamarin.Forms.Label();
				var sessionBinding = new global::Xamarin.Forms.Binding {
					// The path must match the bound object's property name exactly, including
					// case. If it does not match, the label shows nothing and no error is raised.
					Path = "Sessionid"
				};
				sessionLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, sessionBinding);
				sessionLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.White);
				sessionLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
				sessionLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
				sessionLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				sessionLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				sessionLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("12"));
				grid.Children.Add(sessionLabel);
				var handsLabel = new global::Xamarin.Forms.Label();
				var handsBinding = new global::Xamarin.Forms.Binding {
					Path = "HandsCount"
				};
				handsLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, handsBinding);
				handsLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.White);
				handsLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
				handsLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
				handsLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				handsLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				// The hands column uses size 14, while the other three labels use 12.
				handsLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
				grid.Children.Add(handsLabel);
				var balanceLabel = new global::Xamarin.Forms.Label();
				var balanceBinding = new global::Xamarin.Forms.Binding {
					// The number is always shown with two decimals: 12.5 becomes "12.50" and -3
					// becomes "-3.00".
					StringFormat = "{0:0.00}",
					Path = "Balance"
				};
				balanceLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, balanceBinding);
				// A second binding on the same Balance property drives TextColor through the
				// ReportChipsColor converter. Unlike the date binding, it sets no converter
				// parameter.
				var balanceColorBinding = new global::Xamarin.Forms.Binding();
				balanceColorBinding.Converter = (global::Xamarin.Forms.IValueConverter)ProvideStaticResource("ReportChipsColor", new object[] {
					balanceColorBinding,
					balanceLabel,
					grid,
					nativeViewCell
				}, nameScope, 336, 107);
				balanceColorBinding.Path = "Balance";
				balanceLabel.SetBinding(global::Xamarin.Forms.Label.TextColorProperty, balanceColorBinding);
				balanceLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
				balanceLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
				balanceLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				balanceLabel.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
				balanceLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("12"));
				grid.Children.Add(balanceLabel);
				// The grid becomes the cell's content only after all four labels have been added.
				nativeViewCell.View = grid;
				return nativeViewCell;
			}

			private object ProvideStaticResource(string key, object[] targets, global::Xamarin.Forms.Internals.INameScope nameScope, int line, int position) {
				// Sized to hold both arrays. With four targets and three parent values, the array
				// has seven slots, and parent values start at index 4.
				var values = new object[targets.Length + parentValues.Length];
				// The targets come first and parentValues follows them, so the combined list keeps
				// its order from the innermost object outwards.
				global::System.Array.Copy(targets, 0, values, 0, targets.Length);
				global::System.Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);
				var serviceProvider = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				// The value-target service reports BindingExtension.Converter as the property
				// being set and exposes the combined object chain and the name scope to the
				// resource lookup.
				serviceProvider.Add(typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget), new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(values, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty(typeof(global::Xamarin.Forms.Xaml.BindingExtension), "Converter"), nameScope));
				// The line and position are carried as XML line info on the lookup.
				serviceProvider.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(line, position)));
				var staticResource = new global::Xamarin.Forms.Xaml.StaticResourceExtension {
					Key = key
				};
				// The resource is looked up by key and returned as an object. Both callers cast it
				// to IValueConverter, so a resource of any other type fails at that cast.
				return staticResource.ProvideValue(serviceProvider);
			}
		}
	}
}
