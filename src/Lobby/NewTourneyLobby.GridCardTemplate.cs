/*
 * Builds, in code, the visual card used for one tournament in the lobby and wires each part of it
 * to properties of the bound item through data bindings. LoadTourneyTemplate lays out a
 * fixed-height grid, adds a background, a header image, text labels, icon rows and a horizontal
 * strip of type badges, and returns the grid. The badge strip uses CreateTypeImage for its plain
 * true/false badges. Converters are looked up by key through FindConverter, first in the page's
 * own resources and then in the application's, so those resources must be loaded before the
 * template is built.
 */
using System;
using MisaZa.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Creates a new, unattached grid on each call, so each card gets its own controls. The
        /// values shown come only from the BindingContext that the caller or the owning list gives
        /// the grid. Nothing is shown until that context is set.
        /// </summary>
        private Grid LoadTourneyTemplate()
        {
            // Seven fixed rows: a 2px top strip, then header, name, start time, players, badges
            // and status. Their heights total 2+75+30+25+25+22+25 = 204, plus six gaps of 4 = 24,
            // so each card is 228 units tall. The two 3px outer columns act as side gutters, and
            // the two equal star columns split the rest, e.g. a width of 260 leaves 254, so each
            // gets 127.
            Grid cardGrid = new Grid
            {
                RowDefinitions =
                    {
                        new RowDefinition{ Height=new GridLength(2,GridUnitType.Absolute)},
                        new RowDefinition{ Height=new GridLength(75,GridUnitType.Absolute)},
                        new RowDefinition{ Height=new GridLength(30,GridUnitType.Absolute)},
                        new RowDefinition{ Height=new GridLength(25,GridUnitType.Absolute)},
                        new RowDefinition{ Height=new GridLength(25,GridUnitType.Absolute)},
                        new RowDefinition{ Height=new GridLength(22,GridUnitType.Absolute)},
                        new RowDefinition{ Height=new GridLength(25,GridUnitType.Absolute)},
                    },
                ColumnDefinitions =
                    {
                        new ColumnDefinition{ Width=new GridLength(3,GridUnitType.Absolute)},
                        new ColumnDefinition{ Width=new GridLength(50,GridUnitType.Star)},
                        new ColumnDefinition{ Width=new GridLength(50,GridUnitType.Star)},
                        new ColumnDefinition{ Width=new GridLength(3,GridUnitType.Absolute)}
                    },
                RowSpacing = 4,
                ColumnSpacing = 0,
                Padding = new Thickness(0)
            };

            // Spans rows 1 to 6 and both middle columns, so the 2px top row and the 3px side
            // columns stay uncovered and show as a gap around each card. It is added first, so the
            // controls added later draw on top of it.
            var background = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView    //Background layer
            {
                BackgroundColor = Color.FromRgba(11, 14, 33, 255),
                CornerRadius = 0,
                BorderColor = Color.FromRgba(24, 22, 23, 255),
                BorderThickness = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(background, 1);
            Grid.SetRowSpan(background, 6);
            Grid.SetColumn(background, 1);
            Grid.SetColumnSpan(background, 2);
            cardGrid.Children.Add(background);

            Image headerImage = new Image                 //Tourny Header Image
            {
                Aspect = Aspect.Fill,
                HeightRequest = 75,
                WidthRequest = 245,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerImage, 1);
            Grid.SetColumn(headerImage, 1);
            Grid.SetColumnSpan(headerImage, 2);
            // The HeaderImageURL value goes through the "SetTourneyHeaderImage" converter before
            // it becomes the image source. If FindConverter finds no such resource, the raw value
            // is bound unchanged.
            headerImage.SetBinding(Image.SourceProperty, new Binding("HeaderImageURL", converter: FindConverter("SetTourneyHeaderImage")));
            cardGrid.Children.Add(headerImage);

            Label nameLabel = new Label                         //Tourny Name Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 20,
                Margin = new Thickness(7, 0, 0, 0)
            };
            Grid.SetRow(nameLabel, 2);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetColumnSpan(nameLabel, 2);
            // Text colour comes from ColorCode through the "TourneyNameColor" converter, while the
            // text itself is bound straight to TourName with no converter.
            nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindConverter("TourneyNameColor")));
            nameLabel.SetBinding(Label.TextProperty, new Binding("TourName"));
            cardGrid.Children.Add(nameLabel);

            // The negative right margin lets the icon's neighbour sit closer. The 28-unit left
            // margin of the label below leaves room for this 5-unit offset plus the 15-unit icon.
            Image clockImage = new Image                         //Clock Image
            {
                Source = AnimationCLS.Image_Clock,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 15,
                HeightRequest = 15,
                Margin = new Thickness(5, 0, -5, 0)
            };
            Grid.SetRow(clockImage, 3);
            Grid.SetColumn(clockImage, 1);
            // Both the clock and the start-time label use the same IsSTT binding through
            // "StartTimeVisibility", so they show and hide together.
            clockImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
            cardGrid.Children.Add(clockImage);

            Label startTimeLabel = new Label                         //Tourny Start time
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(28, 0, 0, 0),
                TextColor = Color.White,
                FontSize = 12
            };
            Grid.SetRow(startTimeLabel, 3);
            Grid.SetColumn(startTimeLabel, 1);
            Grid.SetColumnSpan(startTimeLabel, 2);
            // StartAndTime goes through "UTCTimeConverter" before it is displayed. The label spans
            // both middle columns so that longer time text is not clipped at the column edge.
            startTimeLabel.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: FindConverter("UTCTimeConverter")));
            startTimeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
            cardGrid.Children.Add(startTimeLabel);

            Image playerImage = new Image                          //Player Image
            {
                Source = AnimationCLS.Image_User1,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 15,
                HeightRequest = 15,
                Margin = new Thickness(5, 0, -5, 0)
            };
            Grid.SetRow(playerImage, 4);
            Grid.SetColumn(playerImage, 1);
            cardGrid.Children.Add(playerImage);

            // Sits in column 1 only, so its text is limited to the left half of the card. The icon
            // in the same row has no binding and stays visible.
            Label playerCountLabel = new Label                          //Player Count
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(28, 2, 0, 0),
                TextColor = Color.White,
                FontSize = 12
            };
            Grid.SetRow(playerCountLabel, 4);
            Grid.SetColumn(playerCountLabel, 1);
            playerCountLabel.SetBinding(Label.TextProperty, new Binding("Players"));
            cardGrid.Children.Add(playerCountLabel);

            // The horizontal strip holds every badge in row 5, which is 22 units high. Hidden
            // badges take no space in a StackLayout, so the visible ones pack to the left in the
            // order they are added.
            StackLayout stTourType = new StackLayout()      //Design to identify Type of tourny 
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 0, 0, 2),
                Spacing = 3,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(stTourType, 5);
            Grid.SetColumn(stTourType, 1);

            Image sttImage = new Image             //Bind source with img for STT
            {
                Source = AnimationCLS.Image_SNG,
                WidthRequest = 35,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // Bound straight to IsSTT with no converter, so the bound property must give a bool
            // value.
            sttImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT"));
            stTourType.Children.Add(sttImage);

            Image gameTypeImage = new Image             //Game type image
            {
                WidthRequest = 35,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            // The image source comes directly from ShowGameType, so that property must give
            // something the Image can use as a source.
            gameTypeImage.SetBinding(Image.SourceProperty, new Binding("ShowGameType"));
            stTourType.Children.Add(gameTypeImage);

            Image reBuyImage = new Image            //Bind source with img for ReBuys
            {
                Source = AnimationCLS.Image_TourneyR,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 15,
                HeightRequest = 15
            };
            // ReBuys and AddOns both use the "AssignRImage" converter to turn their values into
            // visibility for their badge.
            reBuyImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ReBuys", converter: FindConverter("AssignRImage")));
            stTourType.Children.Add(reBuyImage);

            Image addOnImage = new Image            //Bind source with img for AddOns
            {
                Source = AnimationCLS.Image_TourneyA,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 15,
                HeightRequest = 15
            };
            addOnImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("AddOns", converter: FindConverter("AssignRImage")));
            stTourType.Children.Add(addOnImage);

            // Each of these badges has a fixed image and is shown only when the named bool
            // property is true. The property names are used exactly as the bound item spells them.
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_Fast, "IsFast"));              //Bind source with img for Fast
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_Turbo, "IsTourbo"));           //Bind source with img for Turbo
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_Private, "IsPassword"));       //Bind source with img for Private
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_Reentry, "IsReEntry"));        //Bind source with img for ReEntry
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_LateReg, "IsLateReg"));        //Bind source with img for LateReg
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_Bounty, "IsBounty"));          //Bind source with img for Bounty
            stTourType.Children.Add(CreateTypeImage(AnimationCLS.Image_DoubleUp, "IsDoubleUp"));      //Bind source with img for DoubleUp

            cardGrid.Children.Add(stTourType);

            // The negative top margin pulls the status text up into the row gap above, and the
            // bottom margin of 5 keeps it off the card's lower edge.
            Label statusLabel = new Label                    //Label for status open or fully register or late   
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Margin = new Thickness(7, -5, 0, 5)
            };
            Grid.SetRow(statusLabel, 6);
            Grid.SetColumn(statusLabel, 1);
            Grid.SetColumnSpan(statusLabel, 2);
            statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
            cardGrid.Children.Add(statusLabel);

            return cardGrid;
        }

        /// <summary>
        /// Static helper for the 15×15 badges whose visibility binds straight to one bool property
        /// path with no converter. It returns a new Image on each call.
        /// </summary>
        private static Image CreateTypeImage(ImageSource source, string visibilityPath)
        {
            Image image = new Image
            {
                Source = source,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 15,
                HeightRequest = 15
            };
            image.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
            return image;
        }

        /// <summary>
        /// Returns null when the key is found nowhere or when the stored resource is not an
        /// IValueConverter. A Binding given a null converter passes the value through unchanged.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            object value;
            // The page's own resources are checked first, so a key defined there wins over one
            // with the same name in the application resources.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            // Falls back to the application-wide dictionary, with null checks, for when no
            // application or resource dictionary exists yet.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
