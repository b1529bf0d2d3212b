/*
 * Builds the row template for the hand-history popup's list of player actions. Each row is one
 * grid, 20 units high, that shows a position icon, the nickname, an action icon, the action amount
 * and the player's current credit, all bound to properties of the row's item. Icons, number
 * formatting and text colour come from value converters looked up by key, first in the page's
 * resources and then in the application's. GetConverter is called inside the template factory, so
 * those lookups run each time a row is built.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
	public partial class PlayerHandHistory : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
	{
		private DataTemplate CreateHandActionTemplate()
		{
			// The factory lambda runs once for each row the list creates, so every row gets its
			// own grid and controls rather than sharing one set.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					ColumnSpacing = 0,
					RowSpacing = 0,
					Padding = new Thickness(4)
				};
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
				// The star weights 15, 35, 15, 15, 10 and 10 add up to 100, so each column takes
				// that percentage of the row width; for example, the nickname column gets 35%.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });

				var positionImage = new Image
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Margin = new Thickness(0, 0, 5, 0)
				};
				// A missing converter key makes GetConverter return null, and the binding then
				// passes PlayerPosition through unconverted.
				positionImage.SetBinding(Image.SourceProperty, new Binding("PlayerPosition", converter: GetConverter("HHPlayerPosition")));
				Grid.SetRow(positionImage, 0);
				Grid.SetColumn(positionImage, 0);
				grid.Children.Add(positionImage);

				var nicknameLabel = new Label
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontSize = 12
				};
				// The nickname, amount and credit labels all take their colour from ActionType
				// through the same converter, so they change colour together.
				nicknameLabel.SetBinding(Label.TextColorProperty, new Binding("ActionType", converter: GetConverter("HHWinnerTextColor")));
				nicknameLabel.SetBinding(Label.TextProperty, new Binding("Nickname"));
				Grid.SetRow(nicknameLabel, 0);
				Grid.SetColumn(nicknameLabel, 1);
				grid.Children.Add(nicknameLabel);

				var actionImage = new Image
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Margin = new Thickness(0, 0, 5, 0)
				};
				actionImage.SetBinding(Image.SourceProperty, new Binding("ActionType", converter: GetConverter("HHPlayerAction")));
				Grid.SetRow(actionImage, 0);
				Grid.SetColumn(actionImage, 2);
				grid.Children.Add(actionImage);

				var amountLabel = new Label
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontSize = 12
				};
				amountLabel.SetBinding(Label.TextProperty, new Binding("ActionAmount", converter: GetConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
				amountLabel.SetBinding(Label.TextColorProperty, new Binding("ActionType", converter: GetConverter("HHWinnerTextColor")));
				Grid.SetRow(amountLabel, 0);
				Grid.SetColumn(amountLabel, 3);
				// The amount spans columns 3 and 4, giving 15 + 10 = 25% of the width.
				Grid.SetColumnSpan(amountLabel, 2);
				grid.Children.Add(amountLabel);

				var creditLabel = new Label
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Margin = new Thickness(0, 0, 5, 0),
					FontSize = 12
				};
				creditLabel.SetBinding(Label.TextProperty, new Binding("PlayerCurrentCredit", converter: GetConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
				creditLabel.SetBinding(Label.TextColorProperty, new Binding("ActionType", converter: GetConverter("HHWinnerTextColor")));
				Grid.SetRow(creditLabel, 0);
				Grid.SetColumn(creditLabel, 4);
				// The credit starts at column 4 and spans columns 4 and 5, giving 10 + 10 = 20%,
				// and it is aligned to the end.
				Grid.SetColumnSpan(creditLabel, 2);
				grid.Children.Add(creditLabel);

				return grid;
			});
		}

		private IValueConverter GetConverter(string key)
		{
			object value;
			// Page-level resources are checked first, so a page entry with the same key overrides
			// the application-wide one.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			// A value stored under the key that is not an IValueConverter turns into null through
			// the "as" cast, with no exception.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			return null;
		}
	}
}
