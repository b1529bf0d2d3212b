/*
 * Builds the KYC popup in code: two tappable document images with delete icons, four bound
 * entries, a submit control and a loading spinner.
 */
using MisaZa.LanguageHelpers;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    public partial class UploadKYCDocument : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// popupGrid is enabled only when IsShowLoadrPage is false, and that same flag runs and
        /// shows the spinner, so taps are blocked while loading.
        /// </summary>
        private void InitializeComponent()
        {
            var boolConverter = new InverseBooleanConverter();
            Resources = new ResourceDictionary();
            Resources.Add("ObjBoolConvert", boolConverter);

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

            var mainLayout = new RelativeLayout();

            MainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Height * 1 + 0));
            RelativeLayout.SetWidthConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Width * 1 + 0));
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(96, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });

            var popupBackground = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 5
            };
            Grid.SetRow(popupBackground, 1);
            Grid.SetColumn(popupBackground, 1);
            popupBackground.SetDynamicResource(VisualElement.StyleProperty, "CashierCommonPopupStyle");
            MainGrid.Children.Add(popupBackground);

            var popupGrid = new Grid { RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsShowLoadrPage", converter: boolConverter));
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });

            var headerBackground = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#ABAAA9"),
                BorderColor = Color.FromHex("#ABAAA9"),
                BorderThickness = 2,
                CornerRadius = 0,
                Margin = new Thickness(2, 2, 2, 0)
            };
            Grid.SetRow(headerBackground, 0);
            Grid.SetColumn(headerBackground, 0);
            popupGrid.Children.Add(headerBackground);

            lblKycPopup = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = (string)new TranslateExtension { Text = "lblKycPopup" }.ProvideValue(null),
                FontSize = 22
            };
            Grid.SetRow(lblKycPopup, 0);
            Grid.SetColumn(lblKycPopup, 0);
            popupGrid.Children.Add(lblKycPopup);

            ImgClosePopup = new Image
            {
                WidthRequest = 32,
                HeightRequest = 32,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5)
            };
            Grid.SetRow(ImgClosePopup, 0);
            Grid.SetColumn(ImgClosePopup, 0);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.IconCircle_PopupPageClose));
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            var contentGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(5, 5, 5, 10),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(contentGrid, 1);
            Grid.SetColumn(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(120) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(55) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(55) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(55) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(55) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(110) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

            KYCDocument1 = new Image
            {
                Aspect = Aspect.Fill,
                Source = "AddFiles",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 120,
                WidthRequest = 120,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(KYCDocument1, 0);
            Grid.SetColumn(KYCDocument1, 0);
            Grid.SetColumnSpan(KYCDocument1, 2);
            var document1Tap = new TapGestureRecognizer();
            document1Tap.Tapped += OnImageClick;
            KYCDocument1.GestureRecognizers.Add(document1Tap);
            contentGrid.Children.Add(KYCDocument1);

            var panCardLabel = new Label
            {
                FontSize = 14,
                Text = "Pan Card",
                LineBreakMode = LineBreakMode.NoWrap,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5)
            };
            Grid.SetRow(panCardLabel, 1);
            Grid.SetColumn(panCardLabel, 0);
            Grid.SetColumnSpan(panCardLabel, 2);
            contentGrid.Children.Add(panCardLabel);

            delete1Image = new Image
            {
                Source = "delete",
                HeightRequest = 30,
                WidthRequest = 30,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(delete1Image, 1);
            Grid.SetColumn(delete1Image, 1);
            var delete1Tap = new TapGestureRecognizer();
            delete1Tap.Tapped += OnDelete1Click;
            delete1Image.GestureRecognizers.Add(delete1Tap);
            contentGrid.Children.Add(delete1Image);

            KYCDocument2 = new Image
            {
                Aspect = Aspect.Fill,
                Source = "AddFiles",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 120,
                WidthRequest = 120,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(KYCDocument2, 0);
            Grid.SetColumn(KYCDocument2, 2);
            Grid.SetColumnSpan(KYCDocument2, 2);
            var document2Tap = new TapGestureRecognizer();
            document2Tap.Tapped += OnKYCDocument2;
            KYCDocument2.GestureRecognizers.Add(document2Tap);
            contentGrid.Children.Add(KYCDocument2);

            var aadharCardLabel = new Label
            {
                FontSize = 14,
                Text = "Aadhar Card",
                LineBreakMode = LineBreakMode.NoWrap,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5)
            };
            Grid.SetRow(aadharCardLabel, 1);
            Grid.SetColumn(aadharCardLabel, 2);
            Grid.SetColumnSpan(aadharCardLabel, 2);
            contentGrid.Children.Add(aadharCardLabel);

            delete2Image = new Image
            {
                Source = "delete",
                HeightRequest = 30,
                WidthRequest = 30,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(delete2Image, 1);
            Grid.SetColumn(delete2Image, 3);
            var delete2Tap = new TapGestureRecognizer();
            delete2Tap.Tapped += OnDelete2Click;
            delete2Image.GestureRecognizers.Add(delete2Tap);
            contentGrid.Children.Add(delete2Image);

            lblPanNo = new NativeEntry { IsShowBGC = true };
            Grid.SetRow(lblPanNo, 3);
            Grid.SetColumn(lblPanNo, 0);
            Grid.SetColumnSpan(lblPanNo, 4);
            lblPanNo.SetBinding(Entry.TextProperty, "PANCardNumber");
            lblPanNo.Placeholder = (string)new TranslateExtension { Text = "lblPanNo" }.ProvideValue(null);
            lblPanNo.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblPanNo.HorizontalOptions = LayoutOptions.FillAndExpand;
            lblPanNo.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            lblPanNo.FontSize = 16;
            lblPanNo.TextColor = Color.Black;
            lblPanNo.IsBorderless = true;
            lblPanNo.Margin = new Thickness(10, 0, 10, 0);
            contentGrid.Children.Add(lblPanNo);

            lblAdharNo = new NativeEntry { IsShowBGC = true };
            Grid.SetRow(lblAdharNo, 4);
            Grid.SetColumn(lblAdharNo, 0);
            Grid.SetColumnSpan(lblAdharNo, 4);
            lblAdharNo.SetBinding(Entry.TextProperty, "AdharCardNumber");
            lblAdharNo.Placeholder = (string)new TranslateExtension { Text = "lblAdharNo" }.ProvideValue(null);
            lblAdharNo.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblAdharNo.HorizontalOptions = LayoutOptions.FillAndExpand;
            lblAdharNo.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            lblAdharNo.FontSize = 16;
            lblAdharNo.TextColor = Color.Black;
            lblAdharNo.SetValue(NativeEntry.IsOnlyNumbersProperty, true);
            lblAdharNo.IsBorderless = true;
            lblAdharNo.Margin = new Thickness(10, 0, 10, 0);
            contentGrid.Children.Add(lblAdharNo);

            txt_FirstName = new NativeEntry { IsShowBGC = true };
            Grid.SetRow(txt_FirstName, 5);
            Grid.SetColumn(txt_FirstName, 0);
            Grid.SetColumnSpan(txt_FirstName, 4);
            txt_FirstName.SetBinding(Entry.TextProperty, "PlayerFirstName");
            txt_FirstName.Placeholder = (string)new TranslateExtension { Text = "lblFirstName" }.ProvideValue(null);
            txt_FirstName.VerticalOptions = LayoutOptions.CenterAndExpand;
            txt_FirstName.HorizontalOptions = LayoutOptions.FillAndExpand;
            txt_FirstName.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            txt_FirstName.FontSize = 16;
            txt_FirstName.TextColor = Color.Black;
            txt_FirstName.IsBorderless = true;
            txt_FirstName.Margin = new Thickness(10, 0, 10, 0);
            contentGrid.Children.Add(txt_FirstName);

            txt_LastName = new NativeEntry { IsShowBGC = true };
            Grid.SetRow(txt_LastName, 6);
            Grid.SetColumn(txt_LastName, 0);
            Grid.SetColumnSpan(txt_LastName, 4);
            txt_LastName.SetBinding(Entry.TextProperty, "PlayerLastName");
            txt_LastName.Placeholder = (string)new TranslateExtension { Text = "lblLastName" }.ProvideValue(null);
            txt_LastName.VerticalOptions = LayoutOptions.CenterAndExpand;
            txt_LastName.HorizontalOptions = LayoutOptions.FillAndExpand;
            txt_LastName.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            txt_LastName.FontSize = 16;
            txt_LastName.TextColor = Color.Black;
            txt_LastName.IsBorderless = true;
            txt_LastName.Margin = new Thickness(10, 0, 10, 0);
            contentGrid.Children.Add(txt_LastName);

            SubmitButton = new Image
            {
                Source = "BtnBlank",
                BackgroundColor = Color.Transparent,
                WidthRequest = 164,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(SubmitButton, 7);
            Grid.SetColumn(SubmitButton, 0);
            Grid.SetColumnSpan(SubmitButton, 4);
            var submitImageTap = new TapGestureRecognizer();
            submitImageTap.Tapped += OnSubmitButton;
            SubmitButton.GestureRecognizers.Add(submitImageTap);
            contentGrid.Children.Add(SubmitButton);

            LblSubmitButton = new Label
            {
                FontSize = 20,
                TextColor = Color.FromHex("#2C2D2E"),
                Text = (string)new TranslateExtension { Text = "LblSubmitButton" }.ProvideValue(null),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(LblSubmitButton, 7);
            Grid.SetColumn(LblSubmitButton, 0);
            Grid.SetColumnSpan(LblSubmitButton, 4);
            var submitLabelTap = new TapGestureRecognizer();
            submitLabelTap.Tapped += OnSubmitButton;
            LblSubmitButton.GestureRecognizers.Add(submitLabelTap);
            contentGrid.Children.Add(LblSubmitButton);

            var noteLabel = new Label
            {
                TextColor = Color.Black,
                Text = "Note:",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(3, 0, 0, 0)
            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                noteLabel.FontSize = 13;
            }
            Grid.SetRow(noteLabel, 8);
            Grid.SetColumn(noteLabel, 0);
            Grid.SetColumnSpan(noteLabel, 4);
            contentGrid.Children.Add(noteLabel);

            var noteScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            Grid.SetRow(noteScroll, 9);
            Grid.SetColumn(noteScroll, 0);
            Grid.SetColumnSpan(noteScroll, 4);

            KycNote1 = new Label
            {
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(5, 0, 0, 0)
            };
            KycNote1.SetBinding(Label.TextProperty, "KYCNote");
            if (Device.RuntimePlatform == Device.iOS)
            {
                KycNote1.FontSize = 12;
            }
            noteScroll.Content = KycNote1;
            contentGrid.Children.Add(noteScroll);

            popupGrid.Children.Add(contentGrid);

            LoginPageLoder = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.FromHex("#1777CE")
            };
            Grid.SetRow(LoginPageLoder, 1);
            Grid.SetColumn(LoginPageLoder, 0);
            LoginPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsShowLoadrPage");
            LoginPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsShowLoadrPage");
            popupGrid.Children.Add(LoginPageLoder);

            MainGrid.Children.Add(popupGrid);
            ((System.Collections.Generic.ICollection<View>)mainLayout.Children).Add(MainGrid);
            Content = mainLayout;
        }
    }
}
