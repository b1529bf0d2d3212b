/*
 * Builds a chat-settings popup entirely in code and shows it centred over a translucent backdrop
 * with a 200 ms scale-in/out animation. An outer 3×3 star grid (columns 3/94/3, rows 20/60/20)
 * gives the box 94% of the page width and 60% of its height. Inside the box, a scrollable grid
 * lists colour boxes bound to the binding context's SelectedDealerColor, SelectedPlayerColor and
 * SelectedWinningTextColor, plus a font-size box showing ChatFontSizeText. Tapping a row's box,
 * its text or its more icon calls the same handler, and a picker slide sits just below each row.
 * Tapping the list grid itself calls HideAllSlides.
 */
using System;
using Rg.Plugins.Popup.Animations;

using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Plugin.Multilingual;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using MisaZa.Views.ActionButton;
using MisaZa.Views.Menu;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// Chat seatting popup 
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatSettingPopup : PopupPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChatSettingPopup"/> class.
        /// </summary>
        public ChatSettingPopup()
        {
            // Any exception while building is only traced, so the page can still open partly built
            // and nothing is rethrown.
            try
            {
                InitializeComponent();
                BackgroundColor = Color.FromRgba(0.027450980618596077, 0.0313725508749485, 0.03921568766236305, 0.6000000238418579);
                Animation = new ScaleAnimation
                {
                    PositionIn = MoveAnimationOptions.Center,
                    PositionOut = MoveAnimationOptions.Center,
                    ScaleIn = 1,
                    ScaleOut = 1,
                    DurationIn = 200,
                    DurationOut = 200,
                    EasingIn = Easing.SinOut,
                    EasingOut = Easing.SinIn,
                    HasBackgroundAnimation = true
                };

            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace.
                ModCommon.TraceLog("Error ChatSettingPopup-ChatSettingPopup " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the popup layout.
        /// </summary>
        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            BackgroundColor = new Color(0.027450980618596077, 0.0313725508749485, 0.03921568766236305, 0.6000000238418579);
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            // Outer grid centering the popup box
            var layoutGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = { StarColumn(3), StarColumn(94), StarColumn(3) },
                RowDefinitions = { StarRow(20), StarRow(60), StarRow(20) }
            };
            RelativeLayout.SetHeightConstraint(layoutGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(layoutGrid, Constraint.RelativeToParent(parent => parent.Width));

            // Popup box
            var popupGrid = new Grid
            {
                ColumnDefinitions = { StarColumn(5), StarColumn(45), StarColumn(45), StarColumn(5) },
                RowDefinitions = { FixedRow(50), StarRow(25), StarRow(25), StarRow(25), StarRow(25), FixedRow(50) }
            };
            PlaceInGrid(popupGrid, 1, 1);

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            PlaceInGrid(backgroundImage, 0, 0, 6, 4);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            popupGrid.Children.Add(backgroundImage);

            var headerImage = new Image { Aspect = Aspect.Fill };
            PlaceInGrid(headerImage, 0, 0, 1, 4);
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            popupGrid.Children.Add(headerImage);

            lblchatheader = CreateSettingLabel("lblchatheader", 20, LayoutOptions.CenterAndExpand);
            PlaceInGrid(lblchatheader, 0, 0, 1, 4);
            popupGrid.Children.Add(lblchatheader);

            ImgClosePopup = new Image
            {
                WidthRequest = 40,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            PlaceInGrid(ImgClosePopup, 0, 1, 1, 3);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(ImgClosePopup, OnBtnClosePopup);
            popupGrid.Children.Add(ImgClosePopup);

            // Scrollable settings list
            var settingsGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    FixedRow(30), FixedRow(50), FixedRow(50), FixedRow(50), FixedRow(50),
                    FixedRow(30), FixedRow(30), FixedRow(50), FixedRow(50), FixedRow(30)
                },
                ColumnDefinitions = { StarColumn(50), StarColumn(40), StarColumn(10) }
            };
            AddTap(settingsGrid, HideAllSlides);

            resetImage = new Image
            {
                Source = "IconReset",
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            PlaceInGrid(resetImage, 0, 1, 1, 2);
            AddTap(resetImage, ResetSetting);
            settingsGrid.Children.Add(resetImage);

            // Dealer chat color
            lblDealerchat = CreateSettingLabel("lblDealerchat", 15, LayoutOptions.Start);
            PlaceInGrid(lblDealerchat, 1, 0);
            settingsGrid.Children.Add(lblDealerchat);

            DealerChatPicker = CreateColorBox("SelectedDealerColor", OnDealerChatPicker);
            PlaceInGrid(DealerChatPicker, 1, 1, 1, 2);
            settingsGrid.Children.Add(DealerChatPicker);
            settingsGrid.Children.Add(CreateMoreIcon(1, OnDealerChatPicker));

            // Player chat color
            lblPlayerchat = CreateSettingLabel("lblPlayerchat", 15, LayoutOptions.Start);
            PlaceInGrid(lblPlayerchat, 2, 0);
            settingsGrid.Children.Add(lblPlayerchat);

            PlayerChatPicker = CreateColorBox("SelectedPlayerColor", OnPlayerChatPicker);
            PlaceInGrid(PlayerChatPicker, 2, 1, 1, 2);
            settingsGrid.Children.Add(PlayerChatPicker);
            settingsGrid.Children.Add(CreateMoreIcon(2, OnPlayerChatPicker));

            // Winning text color
            lblWinText = CreateSettingLabel("lblWinText", 15, LayoutOptions.Start);
            PlaceInGrid(lblWinText, 3, 0);
            settingsGrid.Children.Add(lblWinText);

            WinningTextPicker = CreateColorBox("SelectedWinningTextColor", OnWinningTextPicker);
            PlaceInGrid(WinningTextPicker, 3, 1, 1, 2);
            settingsGrid.Children.Add(WinningTextPicker);
            settingsGrid.Children.Add(CreateMoreIcon(3, OnWinningTextPicker));

            // Chat font size
            lblfontsize = CreateSettingLabel("lblfontsize", 15, LayoutOptions.Start);
            PlaceInGrid(lblfontsize, 4, 0);
            settingsGrid.Children.Add(lblfontsize);

            FontSizePicker = new RoundedBox
            {
                CornerRadius = 1,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 10, 0, 10)
            };
            PlaceInGrid(FontSizePicker, 4, 1, 1, 2);
            AddTap(FontSizePicker, OnFontSizePicker);
            settingsGrid.Children.Add(FontSizePicker);

            var fontSizeValue = new Label
            {
                FontSize = 15,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 15, 0)
            };
            PlaceInGrid(fontSizeValue, 4, 1);
            fontSizeValue.SetBinding(Label.TextProperty, "ChatFontSizeText");
            AddTap(fontSizeValue, OnFontSizePicker);
            settingsGrid.Children.Add(fontSizeValue);
            settingsGrid.Children.Add(CreateMoreIcon(4, OnFontSizePicker));

            // Disable emoticons
            Uncheck = CreateCheckImage("CheckBox1");
            settingsGrid.Children.Add(Uncheck);

            Check = CreateCheckImage("CheckBox2");
            settingsGrid.Children.Add(Check);

            lblDisableEmo = CreateSettingLabel("lblDisableEmo", 13, LayoutOptions.StartAndExpand);
            lblDisableEmo.Margin = new Thickness(40, 0, 0, 0);
            PlaceInGrid(lblDisableEmo, 5, 0, 1, 2);
            AddTap(lblDisableEmo, OnDisableEmo);
            settingsGrid.Children.Add(lblDisableEmo);

            // Picker slides
            ColorPickerSlide1 = new DealerColorPicker
            {
                WidthRequest = 150,
                HeightRequest = 170,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            PlaceInGrid(ColorPickerSlide1, 2, 1, 4, 2);
            settingsGrid.Children.Add(ColorPickerSlide1);

            ColorPickerSlide2 = new PlayerColorPicker
            {
                WidthRequest = 150,
                HeightRequest = 170,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            PlaceInGrid(ColorPickerSlide2, 3, 1, 5, 2);
            settingsGrid.Children.Add(ColorPickerSlide2);

            ColorPickerSlide3 = new WinningTextColorPicker
            {
                WidthRequest = 150,
                HeightRequest = 170,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            PlaceInGrid(ColorPickerSlide3, 4, 1, 5, 2);
            settingsGrid.Children.Add(ColorPickerSlide3);

            FontSizeSLide = new FontSizeSlide
            {
                WidthRequest = 150,
                HeightRequest = 90,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            PlaceInGrid(FontSizeSLide, 5, 1, 4, 2);
            FontSizeSLide.FontSizeCommand += FontSizeCommand;
            settingsGrid.Children.Add(FontSizeSLide);

            var settingsScroll = new ScrollView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0),
                Content = settingsGrid
            };
            PlaceInGrid(settingsScroll, 1, 0, 4, 4);
            popupGrid.Children.Add(settingsScroll);

            // Footer
            ImgFooterBG = new Image
            {
                Aspect = Aspect.Fill,
                Margin = new Thickness(1)
            };
            PlaceInGrid(ImgFooterBG, 5, 0, 1, 4);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = CreateFooterButton("LblBack", 1);
            LblBack.Completed += CancelHandle_TouchCompleted;
            popupGrid.Children.Add(LblBack);

            lblSaveButton = CreateFooterButton("lblSaveButton", 2);
            lblSaveButton.Completed += Handle_TouchCompleted;
            popupGrid.Children.Add(lblSaveButton);

            layoutGrid.Children.Add(popupGrid);

            var mainLayout = new RelativeLayout();
            ((Layout<View>)mainLayout).Children.Add(layoutGrid);

            Content = mainLayout;
        }

        /// <summary>
        /// Resolves a localisation key through TranslateExtension outside of XAML.
        /// </summary>
        private static string Translate(string key)
        {
            IMarkupExtension extension = new TranslateExtension { Text = key };
            // No service provider is passed, so the result depends only on Text; the cast assumes
            // the extension returns a string.
            return (string)extension.ProvideValue(null);
        }

        private static Label CreateSettingLabel(string key, double fontSize, LayoutOptions horizontalOptions)
        {
            var label = new Label
            {
                Text = Translate(key),
                FontSize = fontSize,
                HorizontalOptions = horizontalOptions,
                VerticalOptions = LayoutOptions.Center
            };
            // The shared style is looked up by key at runtime and follows later changes to that
            // resource.
            label.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            return label;
        }

        private static RoundedBox CreateColorBox(string colorPath, EventHandler tapped)
        {
            var box = new RoundedBox
            {
                CornerRadius = 1,
                Margin = new Thickness(0, 10, 0, 10)
            };
            // The binding has only a path, so it resolves against the box's inherited
            // BindingContext; without one, the box keeps its default background.
            box.SetBinding(VisualElement.BackgroundColorProperty, colorPath);
            AddTap(box, tapped);
            return box;
        }

        private static Image CreateMoreIcon(int row, EventHandler tapped)
        {
            var icon = new Image
            {
                Source = "iconmore",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 25,
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.End
            };
            PlaceInGrid(icon, row, 2);
            AddTap(icon, tapped);
            return icon;
        }

        /// <summary>
        /// Not static, because the tap is wired to the instance handler OnDisableEmo.
        /// </summary>
        private Image CreateCheckImage(string source)
        {
            var image = new Image
            {
                Margin = new Thickness(2),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = source,
                Opacity = 1,
                WidthRequest = 35,
                HeightRequest = 35
            };
            // Both check images share row 5, column 0 and stack in the order they are added. The
            // label's 40-unit left margin clears their 35 + 2 + 2 = 39 units.
            PlaceInGrid(image, 5, 0);
            AddTap(image, OnDisableEmo);
            return image;
        }

        private static SubmitImage CreateFooterButton(string key, int column)
        {
            var button = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 164,
                HeightRequest = 40
            };
            // Row 5 is the popup's 50-unit footer row, and columns 1 and 2 are its two 45-star
            // halves.
            PlaceInGrid(button, 5, column);
            button.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            button.LabelText = Translate(key);
            button.SetValue(SubmitImage.RegularScaleProperty, 1d);
            button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            return button;
        }

        /// <summary>
        /// Each call adds another recognizer, so wiring the same view twice fires the handler
        /// twice.
        /// </summary>
        private static void AddTap(View view, EventHandler tapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            view.GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// All four attached values are set every time, so omitted spans reset to 1 rather than
        /// keeping earlier values.
        /// </summary>
        private static void PlaceInGrid(BindableObject view, int row, int column, int rowSpan = 1, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumnSpan(view, columnSpan);
        }

        private static ColumnDefinition StarColumn(double value)
        {
            // A star width is a proportional share: with 5/45/45/5, column 1 gets 45% of the
            // width.
            return new ColumnDefinition { Width = new GridLength(value, GridUnitType.Star) };
        }

        private static RowDefinition StarRow(double value)
        {
            return new RowDefinition { Height = new GridLength(value, GridUnitType.Star) };
        }

        private static RowDefinition FixedRow(double value)
        {
            // A GridLength without a unit is Absolute, so the row stays at value
            // device-independent units whatever the grid's height.
            return new RowDefinition { Height = new GridLength(value) };
        }
    }
}
