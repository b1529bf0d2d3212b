/*
 * Builds a popup page entirely in code that shows bounty tournament details, with a header, a
 * scrollable list of caption and value rows, and an OK button that closes it. The constructor
 * calls InitializeComponent, which builds the layout and sets a centred scale animation. The
 * constructor then replaces that animation with its own. Small helpers place each view in its grid
 * and create the translated caption labels and bound value labels.
 */
using System;
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using MisaZa.Views.ActionButton;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GlobalTournaments
{
    public partial class BountyTournamentInfo : PopupPage
    {
        /// <summary>
        /// The player and pool pairs both sit in details row 2 and start hidden, so showing both
        /// pairs at once would overlap them.
        /// </summary>
        private Label LblBountyInfo, LblBountyType, LblBountyTypeTxt, LblBountyFees, LblBountyFeesTxt, LblBountyPlayer, LblBountyPlayerTxt,
            LblBountyPool, LblBountyPoolTxt, LblBountyDescription, LblBountyDescriptionTxt;
        private Image ImgClosePopup, ImgFooterBG;
        private SubmitImage lblOK;

        public BountyTournamentInfo()
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;

            CloseWhenBackgroundIsClicked = false;
            // Replaces the animation set in InitializeComponent, so the popup enters from the
            // right and leaves to the left instead of the centre.
            this.Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Right,
                PositionOut = MoveAnimationOptions.Left,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true
            };
        }
        private async void Handle_TouchCompleted(object sender, EventArgs e)
        {
            // Removes the topmost page from the popup navigation stack once the OK button finishes
            // its touch.
            await PopupNavigation.Instance.PopAsync();
        }

        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true
            };

            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(90) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = Star(25) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = Star(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = Star(25) });

            var popupGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(20) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(60) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(20) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = Star(100) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            Place(backgroundImage, 0, 0, 3);
            Grid.SetRowSpan(backgroundImage, 3);
            popupGrid.Children.Add(backgroundImage);

            var headerImage = new Image { Aspect = Aspect.Fill };
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            Place(headerImage, 0, 0, 3);
            popupGrid.Children.Add(headerImage);

            LblBountyInfo = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromRgb(185, 185, 185),
                Text = Translate("LblBountyInfo"),
                FontSize = 20
            };
            Grid.SetRow(LblBountyInfo, 0);
            Grid.SetColumn(LblBountyInfo, 1);
            popupGrid.Children.Add(LblBountyInfo);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            Place(ImgClosePopup, 0, 1, 2);
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            var detailsScroll = new ScrollView();
            Place(detailsScroll, 1, 0, 3);

            var detailsGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(detailsGrid, 1);
            Grid.SetColumn(detailsGrid, 1);
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(10) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(19) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(19) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(10) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(19) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(19) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(150) });

            LblBountyType = CreateCaptionLabel("LblBountyType", 0, 1, 3);
            detailsGrid.Children.Add(LblBountyType);

            LblBountyTypeTxt = CreateValueLabel("BountyType", 0, 3, 4);
            detailsGrid.Children.Add(LblBountyTypeTxt);

            LblBountyFees = CreateCaptionLabel("LblBountyFees", 1, 1, 3);
            detailsGrid.Children.Add(LblBountyFees);

            LblBountyFeesTxt = CreateValueLabel("BountyFees", 1, 3, 4);
            detailsGrid.Children.Add(LblBountyFeesTxt);

            LblBountyPlayer = CreateCaptionLabel("LblBountyPlayer", 2, 1, 3);
            LblBountyPlayer.IsVisible = false;
            detailsGrid.Children.Add(LblBountyPlayer);

            LblBountyPlayerTxt = CreateValueLabel("BountyPlayer", 2, 3, 4);
            LblBountyPlayerTxt.IsVisible = false;
            detailsGrid.Children.Add(LblBountyPlayerTxt);

            LblBountyPool = CreateCaptionLabel("LblBountyPool", 2, 1, 3);
            LblBountyPool.IsVisible = false;
            detailsGrid.Children.Add(LblBountyPool);

            LblBountyPoolTxt = CreateValueLabel("BountyPool", 2, 3, 4);
            LblBountyPoolTxt.IsVisible = false;
            detailsGrid.Children.Add(LblBountyPoolTxt);

            LblBountyDescription = CreateCaptionLabel("LblBountyDescription", 3, 1, 4);
            detailsGrid.Children.Add(LblBountyDescription);

            LblBountyDescriptionTxt = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize = 15
            };
            LblBountyDescriptionTxt.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblBountyDescriptionTxt.SetBinding(Label.TextProperty, new Binding("BountyDesc"));
            Place(LblBountyDescriptionTxt, 4, 1, 6);
            detailsGrid.Children.Add(LblBountyDescriptionTxt);

            detailsScroll.Content = detailsGrid;
            popupGrid.Children.Add(detailsScroll);

            ImgFooterBG = new Image { Aspect = Aspect.Fill, Margin = new Thickness(1) };
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            Place(ImgFooterBG, 2, 0, 3);
            popupGrid.Children.Add(ImgFooterBG);

            lblOK = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40
            };
            Grid.SetRow(lblOK, 2);
            Grid.SetColumn(lblOK, 1);
            lblOK.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            lblOK.LabelText = Translate("lblOK");
            lblOK.SetValue(SubmitImage.RegularScaleProperty, 1d);
            lblOK.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            lblOK.Completed += Handle_TouchCompleted;
            popupGrid.Children.Add(lblOK);

            mainGrid.Children.Add(popupGrid);

            var mainLayout = new RelativeLayout();
            mainLayout.Children.Add(mainGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = new ScrollView { Content = mainLayout };
        }

        private static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        private static void Place(View view, int row, int column, int columnSpan)
        {
            // Sets row, column and span together; for example, Place(v, 0, 0, 3) covers all three
            // popup columns of row 0.
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, columnSpan);
        }

        private static string Translate(string key)
        {
            // Calls the translate markup extension directly, with no service provider, and casts
            // its result to the label text.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static Label CreateCaptionLabel(string key, int row, int column, int columnSpan)
        {
            var label = new Label
            {
                Text = Translate(key),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Place(label, row, column, columnSpan);
            return label;
        }

        private static Label CreateValueLabel(string path, int row, int column, int columnSpan)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                Margin = new Thickness(5, 0, 0, 0)
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            // The path resolves against the page's BindingContext, so the label stays empty until
            // that context supplies the property.
            label.SetBinding(Label.TextProperty, new Binding(path));
            Place(label, row, column, columnSpan);
            return label;
        }
    }
}
