/*
 * Builds a horizontal bet-sizing panel for a game table. It holds a left column with a keypad
 * icon, a plus/minus panel and a numeric keypad, then a rotated range slider, then two five-button
 * grids of preset amounts (one for pre-flop, one for post-flop). ChangeBetBarValues is the main
 * entry: it caches the pot and big blind, sets the slider range from a comma-separated value
 * string, labels and enables the preset buttons from SettingsImplementationChanges, then toggles
 * the grid for the current street into view. Slider drags, plus/minus taps, preset buttons, keypad
 * keys and SetbetBarValues all feed one output: they set the slider's LowerValue and raise
 * OnBetbarValueChange with the cached action string. ResetBetbar zeroes the slider and hides both
 * grids, so the next ChangeBetBarValues can show one again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.UtilityClasses;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>
    /// The control derives from StackLayout, so it is itself the horizontal row that holds its
    /// parts. The Dispose pattern at the end of the class meets IDisposable and releases only the
    /// handle field.
    /// </summary>
    internal class CSTGameTableBetBarControl : StackLayout, IDisposable
    {
        /// <summary>
        /// The bet amount is this slider's LowerValue. MinimumValue and MaximumValue bound it, and
        /// StepValue is the increment used by the plus and minus buttons. Each input path writes
        /// LowerValue here before it raises OnBetbarValueChange.
        /// </summary>
        CSTRangeSliderCommon betbar;
        /// <summary>
        /// AddBetBar creates this left-hand column first. The keypad icon, the plus/minus grid and
        /// the keypad grid are stacked into it from top to bottom.
        /// </summary>
        StackLayout ChildStackLayout = null;
        /// <summary>
        /// The post-flop preset grid is built with Opacity 0. ToggleItemTapped both sets its
        /// IsVisible and flips its opacity to show or hide it.
        /// </summary>
        Grid GrdPostFlopButtons = null;
        /// <summary>
        /// The pre-flop preset grid starts at Opacity 0, like the post-flop grid. ToggleItemTapped
        /// shows it only when Betbar_IsPreFlop is true.
        /// </summary>
        Grid GrdPreFlopButtons = null;
        /// <summary>
        /// btnPost1 sits in the top row and jumps to the slider maximum. btnPost2 to btnPost5 take
        /// their labels and types from PostFlopBtn4 down to PostFlopBtn1, so the setting numbers
        /// count upward from the bottom row.
        /// </summary>
        CSTButtonBetBar btnPost1 = null;
        CSTButtonBetBar btnPost2 = null;
        CSTButtonBetBar btnPost3 = null;
        CSTButtonBetBar btnPost4 = null;
        CSTButtonBetBar btnPost5 = null;
        /// <summary>
        /// The pre-flop buttons follow the same order. btnPre1 in the top row goes to the maximum,
        /// and btnPre5 in the bottom row is driven by PreFlopBtn1.
        /// </summary>
        CSTButtonBetBar btnPre1 = null;
        CSTButtonBetBar btnPre2 = null;
        CSTButtonBetBar btnPre3 = null;
        CSTButtonBetBar btnPre4 = null;
        CSTButtonBetBar btnPre5 = null;
        Image imgToggle = null;

        /// <summary>
        /// This field is public so a host can read or change which left-column panel shows. It
        /// starts visible, and OnKeyBoardIconTapped keeps it the opposite of GridKeyBoardButtons.
        /// </summary>
        public Grid GridMinusPlusButtons = null;
        Image MinusButton = null;
        Image PlusButton = null;
        Image MinusPlusButtonBg = null;
        /// <summary>
        /// Only AddAllInLabel creates this label. Its visibility follows AllINButtonDisplay through
        /// ObjStringToBoolConverter.
        /// </summary>
        Label AllInLabel = null;
        Image IconKeyPad = null;
        /// <summary>
        /// The keypad grid starts hidden, and OnKeyBoardIconTapped shows it in place of the
        /// plus/minus grid.
        /// </summary>
        public Grid GridKeyBoardButtons = null;
        public Grid GridAllInButton = null;
        Image ImgKeyBoardPanelBg = null;
        Image AllINImage = null;
        Image Img1Button = null;
        Image Img2Button = null;
        Image Img3Button = null;
        Image Img4Button = null;
        Image Img5Button = null;
        Image Img6Button = null;
        Image Img7Button = null;
        Image Img8Button = null;
        Image Img9Button = null;
        Image ImgDotButton = null;
        Image Img0Button = null;
        Image ImgCancelNumberButton = null;


        TapGestureRecognizer ToggleIconRecognizer = new TapGestureRecognizer();
        /// <summary>
        /// There is one recognizer per keypad key. AddKeyBoardPanel wires each one to pass its
        /// key's image source name, such as "down1", to KeyPadButtonPressed.
        /// </summary>
        TapGestureRecognizer Key1Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key2Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key3Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key4Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key5Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key6Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key7Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key8Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key9Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer KeyDotBtnRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer Key0Recognizer = new TapGestureRecognizer();
        TapGestureRecognizer KeyCancelBtnRecognizer = new TapGestureRecognizer();

        /// <summary>
        /// These recognizers are fields, so each run of AddMinusPlusButtons or AddKeyBoardIcon
        /// attaches another Tapped handler to the same instance.
        /// </summary>
        TapGestureRecognizer MinusBtnRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer PlusBtnRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer IconKeyBoardRecognizer = new TapGestureRecognizer();

        /// <summary>
        /// The buffer holds typed keypad characters in order. After each key, KeyPadButtonPressed
        /// joins them into one string and parses it: for example "1", "2", ".", "5" gives 12.5.
        /// Because the list is public, other code can read or clear it.
        /// </summary>
        public List<string> KeyPadValues = new List<string>();

        /// <summary>
        /// This bindable, two-way flag comes from the ispreflop argument of ChangeBetBarValues.
        /// ToggleItemTapped reads it to pick a grid, and CalculateBetAmount reads it to choose
        /// between the big-blind and pot-based formulas.
        /// </summary>
        public static readonly BindableProperty Betbar_IsPreFlopProperty = BindableProperty.Create("Betbar_IsPreFlop",
          typeof(bool), typeof(CSTGameTableBetBarControl), default(bool), BindingMode.TwoWay,
          null, null, null, null);

        /// <summary>
        /// The AllInLabel binding uses this converter, with "ALLINBUTTONSHOW" as the converter
        /// parameter.
        /// </summary>
        private StringToBooleanConverter ObjStringToBoolConverter = new StringToBooleanConverter();

        public bool Betbar_IsPreFlop
        {
            get { return (bool)GetValue(Betbar_IsPreFlopProperty); }
            set { SetValue(Betbar_IsPreFlopProperty, value); }
        }

        /// <summary>
        /// This is the bindable store behind AllINButtonDisplay, defaulting to
        /// GameActionPanel.HIDEPANEL. The AllInLabel binding reaches it by the path
        /// "AllINButtonDisplay", which resolves because the constructor makes this control its own
        /// BindingContext.
        /// </summary>
        public static readonly BindableProperty AllINButtonDisplayType = BindableProperty.Create(
            propertyName: "AllINButtonDisplay",
            returnType: typeof(GameActionPanel),
            declaringType: typeof(CSTActionControl),
            defaultValue: GameActionPanel.HIDEPANEL,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnPropertyChanged);

        public GameActionPanel AllINButtonDisplay
        {
            get { return (GameActionPanel)GetValue(AllINButtonDisplayType); }
            set { SetValue(AllINButtonDisplayType, value); }
        }

        static void OnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        /// <summary>
        /// Listeners receive the cached action string and the slider's LowerValue after a change
        /// made by any input path here. Where the caller clamps, the reported value is the clamped
        /// one.
        /// </summary>
        public event OnBetbarValueChangeDelegate OnBetbarValueChange;
        List<string> listpreflopactions = null;
        List<string> listpostflopactions = null;

        /// <summary>
        /// This is the ActionType from the last ChangeBetBarValues call. It is passed unchanged as
        /// the first argument of every OnBetbarValueChange raised by this class.
        /// </summary>
        string action = string.Empty;

        /// <summary>
        /// minValue and maxValue copy the slider bounds once ChangeBetBarValues has set the range,
        /// and they are the limits used to grey out preset buttons. CalculateBetAmount starts from
        /// minValue but clamps against the slider's own bounds.
        /// </summary>
        float minValue = 0;
        float maxValue = 0;
        float playerCredit = 0;
        /// <summary>
        /// PotVal holds the pot parsed in ChangeBetBarValues, and the post-flop fractions and
        /// percentages multiply it.
        /// </summary>
        float PotVal = 0;
        /// <summary>
        /// BB is the big blind given to ChangeBetBarValues. It is both the plus/minus step and the
        /// unit of the pre-flop presets.
        /// </summary>
        double BB = 0;
        #region Constructors
        public CSTGameTableBetBarControl()
        {
            // The setting strings are copied into these lists once, at construction, in the order
            // Btn4 to Btn1. Changing the settings later does not update the lists.
            listpreflopactions = new List<string> { SettingsImplementationChanges.PreFlopBtn4, SettingsImplementationChanges.PreFlopBtn3, SettingsImplementationChanges.PreFlopBtn2, SettingsImplementationChanges.PreFlopBtn1 };
            listpostflopactions = new List<string> { SettingsImplementationChanges.PostFlopBtn4, SettingsImplementationChanges.PostFlopBtn3, SettingsImplementationChanges.PostFlopBtn2, SettingsImplementationChanges.PostFlopBtn1 };
            // The views are built before the layout properties below are set. Each Add helper adds
            // its part to ChildStackLayout or to this control as it runs.
            AddBetBar();
            // With this control as its own BindingContext, binding paths such as
            // "AllINButtonDisplay" resolve against this control's properties.
            BindingContext = this;
            // Children sit in the order AddBetBar adds them: the left column, the slider, then the
            // post-flop and pre-flop grids.
            Orientation = StackOrientation.Horizontal;
            Spacing = 0;
            HeightRequest = 250;
            HorizontalOptions = LayoutOptions.Start;
            VerticalOptions = LayoutOptions.End;
            Padding = 0;
        }


        #endregion


        public void AddBetBar()
        {

            // The column must exist first, because AddKeyBoardIcon, AddMinusPlusButtons and
            // AddKeyBoardPanel all add into it and would hit a null field if run earlier.
            ChildStackLayout = new StackLayout()
            {
                WidthRequest = 150,
                HeightRequest = 250,
                VerticalOptions = LayoutOptions.End,
                Spacing = 20,
                Margin = new Thickness(-15, 0, 0, 0)

            };
            // Inside the column, from top to bottom: keypad icon, plus/minus grid, keypad grid.
            // Only one of the last two is visible at a time.
            AddKeyBoardIcon();
            AddMinusPlusButtons();
            AddKeyBoardPanel();
            // The slider is rotated 180 degrees, and its size request differs between iOS and
            // other platforms. Both thumbs and their text labels are shown.
            betbar = new CSTRangeSliderCommon
            {
                Rotation = 180,
                HeightRequest = Device.RuntimePlatform == Device.iOS ? 280 : 285,
                WidthRequest = Device.RuntimePlatform == Device.iOS ? 75 : 89,
                BarHeight = 13,
                MaxThumbHidden = false,
                MinThumbHidden = false,
                MaxThumbTextHidden = false,
                MinThumbTextHidden = false,
                ShowTextAboveThumbs = true,
                StepValueContinuously = true
            };
            // Drags reach the output through this handler. The buttons and the keypad set
            // LowerValue themselves and then raise OnBetbarValueChange directly.
            betbar.LowerValueChanged += CSTRangeSliderCommon_LowerValueChanged;

            Children.Add(betbar);
            // The grids are created here, before the Children.Add calls below, because the grid
            // fields start null. ToggleItemTapped sets IsVisible so that only one of the two takes
            // part in layout at a time.
            AddPostFlopView();
            AddPreFlopView();
            Children.Add(GrdPostFlopButtons);
            Children.Add(GrdPreFlopButtons);

        }
        /// <summary>
        /// Adds a label to the end of the left column. Its IsVisible is bound to
        /// AllINButtonDisplay, converted to a bool by ObjStringToBoolConverter with the parameter
        /// "ALLINBUTTONSHOW".
        /// </summary>
        void AddAllInLabel()
        {
            AllInLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                TranslationX = 22,
                TranslationY = -15,
                Text = "ALLIN",
                FontSize = 20,
                Scale=1,
                TextColor = Color.White,
                Margin = new Thickness(25, -30, -45, 20),
            };
            AllInLabel.SetBinding(Label.IsVisibleProperty, new Binding("AllINButtonDisplay", BindingMode.Default, ObjStringToBoolConverter, "ALLINBUTTONSHOW"));
            ChildStackLayout.Children.Add(AllInLabel);
        }
        /// <summary>
        /// Swaps which left-column panel is visible, so exactly one of the two shows after each
        /// tap. From the built state, where plus/minus is shown, the first tap opens the keypad and
        /// the second brings plus/minus back.
        /// </summary>
        void OnKeyBoardIconTapped(object sender, EventArgs e)
        {
            try
            {
                if(GridMinusPlusButtons.IsVisible)
                {
                    GridMinusPlusButtons.IsVisible = false;
                    GridKeyBoardButtons.IsVisible = true;
                }
                else
                {
                    GridMinusPlusButtons.IsVisible = true;
                    GridKeyBoardButtons.IsVisible = false;
                }
               
            }
            catch (Exception ex)
            { }
        }
        private void AddKeyBoardIcon()
        {
            // The handler is attached to the recognizer before the icon image exists. The
            // recognizer is added to the image once the image is built.
            IconKeyBoardRecognizer.Tapped += (s, e) => OnKeyBoardIconTapped(s, e);

            // This image is the keypad icon at the top of the left column, drawn at 0.47 scale.
            // Tapping it runs OnKeyBoardIconTapped.
            IconKeyPad = new Image
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Source = "iconbetbarkeypad",
                Aspect = Aspect.AspectFit,
                TranslationX = 19,
                TranslationY = 19,
                Scale = 0.47,
            };
            IconKeyPad.GestureRecognizers.Add(IconKeyBoardRecognizer);
            ChildStackLayout.Children.Add(IconKeyPad);
            Children.Add(ChildStackLayout);
        }

        /// <summary>
        /// Builds the plus/minus panel from three star rows of 45, 10 and 45. With the 100-unit
        /// height request, plus gets about the top 45, the middle 10 is a gap, and minus gets the
        /// bottom 45.
        /// </summary>
        private void AddMinusPlusButtons()
        {
            GridMinusPlusButtons = new Grid
            {
                IsVisible = true,
                TranslationX = 13,
                TranslationY = -25,
                HeightRequest = 100,
                WidthRequest = 60,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
            };
            GridMinusPlusButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(45, GridUnitType.Star) });
            GridMinusPlusButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(10, GridUnitType.Star) });
            GridMinusPlusButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(45, GridUnitType.Star) });
            GridMinusPlusButtons.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });
            
            MinusPlusButtonBg = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Source = "MinusPlusBtnBg",
                Aspect = Aspect.AspectFit,
            };
            // The background spans all three rows so it sits behind both buttons. It is added
            // first, so the button images draw over it.
            Grid.SetRow(MinusPlusButtonBg,0 );
            Grid.SetRowSpan(MinusPlusButtonBg, 3);
            Grid.SetColumn(MinusPlusButtonBg, 0);
            GridMinusPlusButtons.Children.Add(MinusPlusButtonBg);

            // Plus goes in row 0 and minus in row 2. Each tap runs an async handler that animates
            // the image before it changes the value.
            PlusBtnRecognizer.Tapped += (s, e) => OnPlusBtnTapped(s, e);
            PlusButton = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Source = "plusdown",
                Aspect = Aspect.AspectFit,
                 Margin = new Thickness(15,17, 3, 2),
            };
            PlusButton.GestureRecognizers.Add(PlusBtnRecognizer);
            Grid.SetRow(PlusButton, 0);
            Grid.SetColumn(PlusButton, 0);
            GridMinusPlusButtons.Children.Add(PlusButton);

            MinusBtnRecognizer.Tapped += (s, e) => OnMinusBtnTapped(s, e);
            MinusButton = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "minusdown",
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(22, 7, 3, 8),

            };
            MinusButton.GestureRecognizers.Add(MinusBtnRecognizer);
            Grid.SetRow(MinusButton, 2);
            Grid.SetColumn(MinusButton, 0);
            GridMinusPlusButtons.Children.Add(MinusButton);

            ChildStackLayout.Children.Add(GridMinusPlusButtons);
            Children.Add(ChildStackLayout);
        }
        /// <summary>
        /// Builds the keypad grid. Its six rows are a 5-unit border, four equal star rows and a
        /// 5-unit border, and its five columns are a 5-unit border, three equal star columns and a
        /// 5-unit border. The keys therefore fill rows 1 to 4 and columns 1 to 3.
        /// </summary>
        private void AddKeyBoardPanel()
        {

            GridKeyBoardButtons = new Grid
            {
                IsVisible = false,
                TranslationX = 12,
                TranslationY = -10,
                HeightRequest = 160,
                WidthRequest = 150,
                RowSpacing = 5,
                ColumnSpacing = 5,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
            };
            // The fixed 5-unit first and last rows, and the matching columns, keep the keys off
            // the edge of the background image.
            GridKeyBoardButtons.RowDefinitions.Add(new RowDefinition() { Height = 5 });
            GridKeyBoardButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(2.3, GridUnitType.Star) });
            GridKeyBoardButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(2.3, GridUnitType.Star) });
            GridKeyBoardButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(2.3, GridUnitType.Star) });
            GridKeyBoardButtons.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(2.3, GridUnitType.Star) });
            GridKeyBoardButtons.RowDefinitions.Add(new RowDefinition() { Height = 5 });
            GridKeyBoardButtons.ColumnDefinitions.Add(new ColumnDefinition() { Width = 5 });
            GridKeyBoardButtons.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(3.1, GridUnitType.Star) });
            GridKeyBoardButtons.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(3.1, GridUnitType.Star) });
            GridKeyBoardButtons.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(3.1, GridUnitType.Star) });
            GridKeyBoardButtons.ColumnDefinitions.Add(new ColumnDefinition() { Width = 5 });

            ImgKeyBoardPanelBg = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Source = "keyboardBg",
                Aspect = Aspect.Fill,
            };
            // The background spans all six rows and five columns, borders included. It is added
            // before the keys so they draw over it.
            Grid.SetRow(ImgKeyBoardPanelBg, 0);
            Grid.SetRowSpan(ImgKeyBoardPanelBg, 6);
            Grid.SetColumn(ImgKeyBoardPanelBg, 0);
            Grid.SetColumnSpan(ImgKeyBoardPanelBg, 5);
            GridKeyBoardButtons.Children.Add(ImgKeyBoardPanelBg);

            // Each key passes its own image source name as its key code, and KeyPadButtonPressed
            // matches on these exact strings. Renaming an image asset therefore means changing
            // that switch too.
            Key1Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down1");
            Img1Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down1", Aspect = Aspect.AspectFit, };
            Img1Button.GestureRecognizers.Add(Key1Recognizer);
            // The keys are laid out 1 2 3 / 4 5 6 / 7 8 9 / point 0 back, in grid rows 1 to 4 and
            // columns 1 to 3.
            Grid.SetRow(Img1Button, 1);
            Grid.SetColumn(Img1Button, 1);
            GridKeyBoardButtons.Children.Add(Img1Button);
            
            Key2Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down2");
            Img2Button = new Image {HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down2", Aspect = Aspect.AspectFit};
            Img2Button.GestureRecognizers.Add(Key2Recognizer);
            Grid.SetRow(Img2Button, 1);
            Grid.SetColumn(Img2Button, 2);
            GridKeyBoardButtons.Children.Add(Img2Button);

            Key3Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down3");
            Img3Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down3", Aspect = Aspect.AspectFit, };
            Img3Button.GestureRecognizers.Add(Key3Recognizer);
            Grid.SetRow(Img3Button, 1);
            Grid.SetColumn(Img3Button, 3);
            GridKeyBoardButtons.Children.Add(Img3Button);

            Key4Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down4");
            Img4Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down4", Aspect = Aspect.AspectFit, };
            Img4Button.GestureRecognizers.Add(Key4Recognizer);
            Grid.SetRow(Img4Button, 2);
            Grid.SetColumn(Img4Button, 1);
            GridKeyBoardButtons.Children.Add(Img4Button);
            

            Key5Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down5");
            Img5Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down5", Aspect = Aspect.AspectFit, };
            Img5Button.GestureRecognizers.Add(Key5Recognizer);
            Grid.SetRow(Img5Button, 2);
            Grid.SetColumn(Img5Button, 2);
            GridKeyBoardButtons.Children.Add(Img5Button);
            
            Key6Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down6");
            Img6Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down6", Aspect = Aspect.AspectFit, };
            Img6Button.GestureRecognizers.Add(Key6Recognizer);
            Grid.SetRow(Img6Button, 2);
            Grid.SetColumn(Img6Button, 3);
            GridKeyBoardButtons.Children.Add(Img6Button);
            

            Key7Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down7");
            Img7Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down7", Aspect = Aspect.AspectFit, };
            Img7Button.GestureRecognizers.Add(Key7Recognizer);
            Grid.SetRow(Img7Button, 3);
            Grid.SetColumn(Img7Button, 1);
            GridKeyBoardButtons.Children.Add(Img7Button);
            

            Key8Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down8");
            Img8Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down8", Aspect = Aspect.AspectFit, };
            Img8Button.GestureRecognizers.Add(Key8Recognizer);
            Grid.SetRow(Img8Button, 3);
            Grid.SetColumn(Img8Button, 2);
            GridKeyBoardButtons.Children.Add(Img8Button);
            

            Key9Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down9");
            Img9Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down9", Aspect = Aspect.AspectFit, };
            Img9Button.GestureRecognizers.Add(Key9Recognizer);
            Grid.SetRow(Img9Button, 3);
            Grid.SetColumn(Img9Button, 3);
            GridKeyBoardButtons.Children.Add(Img9Button);
            

            // The point key sits bottom-left, 0 bottom-middle and the back key bottom-right.
            KeyDotBtnRecognizer.Tapped += (s, e) => KeyPadButtonPressed("pointdown");
            ImgDotButton = new Image {HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center,Source = "pointdown", Aspect = Aspect.AspectFit};
            ImgDotButton.GestureRecognizers.Add(KeyDotBtnRecognizer);
            Grid.SetRow(ImgDotButton, 4);
            Grid.SetColumn(ImgDotButton, 1);
            GridKeyBoardButtons.Children.Add(ImgDotButton);
            

            Key0Recognizer.Tapped += (s, e) => KeyPadButtonPressed("down0");
            Img0Button = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Source = "down0", Aspect = Aspect.AspectFit, };
            Img0Button.GestureRecognizers.Add(Key0Recognizer);
            Grid.SetRow(Img0Button, 4);
            Grid.SetColumn(Img0Button, 2);
            GridKeyBoardButtons.Children.Add(Img0Button);


            KeyCancelBtnRecognizer.Tapped += (s, e) => KeyPadButtonPressed("backdown");
            ImgCancelNumberButton = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "backdown",
                Aspect = Aspect.AspectFit,
            };
            ImgCancelNumberButton.GestureRecognizers.Add(KeyCancelBtnRecognizer);
            Grid.SetRow(ImgCancelNumberButton, 4);
            Grid.SetColumn(ImgCancelNumberButton, 3);
            GridKeyBoardButtons.Children.Add(ImgCancelNumberButton);


            ChildStackLayout.Children.Add(GridKeyBoardButtons);
            Children.Add(ChildStackLayout);
        }
        /// <summary>
        /// Builds the pre-flop column of five equal star rows, each 20 of the 100 total. It starts
        /// at Opacity 0, and ChangeBetBarValues later fills in the labels and types of the lower
        /// four buttons.
        /// </summary>
        public void AddPreFlopView()
        {
            GrdPreFlopButtons = new Grid
            {
                HeightRequest = 175,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Opacity = 0,
                RowSpacing = 1,
                Padding = new Thickness(0, 0, 0, 5)
            };

            GrdPreFlopButtons.RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPreFlopButtons.RowDefinitions.Insert(1, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPreFlopButtons.RowDefinitions.Insert(2, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPreFlopButtons.RowDefinitions.Insert(3, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPreFlopButtons.RowDefinitions.Insert(4, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPreFlopButtons.ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });


            // The top row goes straight to the slider maximum through CalculateBetAmountForAllIn.
            // ChangeBetBarValues labels it "MAX" for PL stakes and "All In" otherwise, but the
            // label does not change what it does.
            btnPre1 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Fill,
            };
            btnPre1.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmountForAllIn(ButtonType, ButtonValue);
            Grid.SetRow(btnPre1, 0);
            Grid.SetColumn(btnPre1, 0);
            GrdPreFlopButtons.Children.Add(btnPre1);


            // Rows 1 to 4 go through CalculateBetAmount, which reads the ButtonType string that
            // ChangeBetBarValues stores on each button.
            btnPre2 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Fill,
            };
            btnPre2.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPre2, 1);
            Grid.SetColumn(btnPre2, 0);
            GrdPreFlopButtons.Children.Add(btnPre2);


            btnPre3 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Fill,
            };
            btnPre3.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPre3, 2);
            Grid.SetColumn(btnPre3, 0);
            GrdPreFlopButtons.Children.Add(btnPre3);

            btnPre4 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Fill,
            };
            btnPre4.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPre4, 3);
            Grid.SetColumn(btnPre4, 0);
            GrdPreFlopButtons.Children.Add(btnPre4);

            // The bottom button is built with type "AllIn". ChangeBetBarValues replaces that type
            // from PreFlopBtn1 with "1,BB", "1,Min" or "Disable".
            btnPre5 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Fill,
                ButtonText = "All In",
                ButtonType = "AllIn"
            };
            btnPre5.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPre5, 4);
            Grid.SetColumn(btnPre5, 0);
            GrdPreFlopButtons.Children.Add(btnPre5);
        }

        /// <summary>
        /// The post-flop grid uses the same five-row layout as the pre-flop grid, but its buttons
        /// are centred vertically instead of filling their rows.
        /// </summary>
        public void AddPostFlopView()
        {
            GrdPostFlopButtons = new Grid
            {
                HeightRequest = 175,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Opacity = 0,
                RowSpacing = 1,
                Padding = new Thickness(0, 0, 0, 5)
            };

            GrdPostFlopButtons.RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPostFlopButtons.RowDefinitions.Insert(1, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPostFlopButtons.RowDefinitions.Insert(2, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPostFlopButtons.RowDefinitions.Insert(3, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPostFlopButtons.RowDefinitions.Insert(4, new RowDefinition() { Height = new GridLength(20, GridUnitType.Star) });
            GrdPostFlopButtons.ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });


            btnPost1 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            // As in the pre-flop grid, the top row jumps to the slider maximum.
            btnPost1.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmountForAllIn(ButtonType, ButtonValue);
            Grid.SetRow(btnPost1, 0);
            Grid.SetColumn(btnPost1, 0);
            GrdPostFlopButtons.Children.Add(btnPost1);


            btnPost2 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            btnPost2.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPost2, 1);
            Grid.SetColumn(btnPost2, 0);
            GrdPostFlopButtons.Children.Add(btnPost2);


            btnPost3 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            btnPost3.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPost3, 2);
            Grid.SetColumn(btnPost3, 0);
            GrdPostFlopButtons.Children.Add(btnPost3);

            btnPost4 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            btnPost4.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPost4, 3);
            Grid.SetColumn(btnPost4, 0);
            GrdPostFlopButtons.Children.Add(btnPost4);

            // This button is also built with type "AllIn". ChangeBetBarValues overwrites the type
            // only for "Min" and the pot-based settings; after a "Disable" setting the button
            // keeps its earlier type but is hidden.
            btnPost5 = new CSTButtonBetBar
            {
                ImageSource = "commonbgdown.png",
                ActionFontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                ButtonText = "All In",
                ButtonType = "AllIn"
            };
            btnPost5.OnButtonClickClicked += (ButtonType, ButtonValue) => CalculateBetAmount(ButtonType, ButtonValue);
            Grid.SetRow(btnPost5, 4);
            Grid.SetColumn(btnPost5, 0);
            GrdPostFlopButtons.Children.Add(btnPost5);
        }

        /// <summary>
        /// Shows the grid for the current street, hides the other, then flips the shown grid's
        /// opacity between 0 and 1. Because it flips rather than sets, repeated calls for the same
        /// street alternate: after ResetBetbar the opacity is 0, the next call makes it 1, and the
        /// call after that makes it 0 again.
        /// </summary>
        private void ToggleItemTapped()
        {
            try
            {
                if (!Betbar_IsPreFlop)
                {
                    
                    GrdPreFlopButtons.IsVisible = false;
                    GrdPostFlopButtons.IsVisible = true;

                    if (GrdPostFlopButtons.Opacity == 0)
                    {
                        // The animation callback ignores its interpolated argument and writes a
                        // fixed opacity, and the run lasts 1 ms at rate 1. Each call therefore
                        // acts as an immediate switch rather than a fade.
                        GrdPostFlopButtons.Animate("PostFlop", new Animation(d =>
                        {
                            GrdPostFlopButtons.Opacity = 1;
                        }, 1, 0, Easing.Linear), 1, 1);
                    }
                    else
                    {
                        GrdPostFlopButtons.Animate("PostFlop", new Animation(d =>
                        {
                            GrdPostFlopButtons.Opacity = 0;
                        }, 1, 0, Easing.Linear), 1, 1);
                    }
                }
                else
                {
                    // On the pre-flop branch the post-flop grid drops out of layout, and the
                    // pre-flop grid's opacity is flipped the same way.
                    GrdPostFlopButtons.IsVisible = false;
                    GrdPreFlopButtons.IsVisible = true;

                    if (GrdPreFlopButtons.Opacity == 0)
                    {
                        GrdPreFlopButtons.Animate("PreFlop", new Animation(d =>
                        {
                            GrdPreFlopButtons.Opacity = 1;
                        }, 1, 0, Easing.Linear), 1, 1);
                    }
                    else
                    {
                        GrdPreFlopButtons.Animate("PostFlop", new Animation(d =>
                        {
                            GrdPreFlopButtons.Opacity = 0;
                        }, 1, 0, Easing.Linear), 1, 1);
                    }
                }
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Error CSTBetBarControl TapGestureRecognizer_Tapped " + ex.Message + ex.StackTrace);

            }

        }


        /// <summary>
        /// Plays a 100 ms shrink and a 100 ms restore on the minus image. Both are awaited, so the
        /// value changes about 200 ms after the tap.
        /// </summary>
        async void OnMinusBtnTapped(object s, EventArgs e)
        {
            try
            {
                await MinusButton.ScaleTo(0.95d, 100);
                await MinusButton.ScaleTo(1, 100);

                // The slider drag handler sets this flag to true, so clearing it here marks the
                // change as coming from a button rather than from a drag.
                AnimationCLS.ifBetBarThumbScrolled = false;

                // The guard tests the value before the step. With MinimumValue 2, StepValue 1 and
                // LowerValue 4, one tap sets 3 and reports 3. At exactly 2 nothing changes and no
                // event is raised.
                if (betbar.LowerValue > betbar.MinimumValue)
                {
                    betbar.LowerValue = betbar.LowerValue - betbar.StepValue;
                    OnBetbarValueChange.Invoke(action, betbar.LowerValue);
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTBetBarControl OnMinusBtnClicked " + ex.Message + ex.StackTrace);
            }
        }

        async void OnPlusBtnTapped(object s, EventArgs e)
        {
            try
            {
                await PlusButton.ScaleTo(0.95d, 100);
                await PlusButton.ScaleTo(1, 100);

                AnimationCLS.ifBetBarThumbScrolled = false;
                // Adds one StepValue while LowerValue is below MaximumValue. For example, maximum
                // 100, step 2 and value 96 gives 98; at 100 nothing changes and no event is
                // raised.
                if (betbar.LowerValue < betbar.MaximumValue)
                {
                    betbar.LowerValue = betbar.LowerValue + betbar.StepValue;
                    OnBetbarValueChange.Invoke(action, betbar.LowerValue);
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTBetBarControl OnMinusBtnClicked " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Puts the bar in its idle state: it clears this layout's own GestureRecognizers, sets the
        /// slider's NormalizedValue to 0, and sets both preset grids to Opacity 0. That zero
        /// opacity is what lets the next ToggleItemTapped call make a grid visible.
        /// </summary>
        public void ResetBetbar()
        {
            try
            {
                // Only recognizers attached to this StackLayout itself are cleared. Those on the
                // icon, plus/minus and keypad images are untouched.
                GestureRecognizers.Clear();
                betbar.NormalizedValue = 0;
                // Both grids are set to opacity 0 through the same 1 ms fixed-value animation
                // pattern that ToggleItemTapped uses.
                GrdPreFlopButtons.Animate("PreFlop", new Animation(d =>
                {
                    GrdPreFlopButtons.Opacity = 0;
                }, 1, 0, Easing.Linear), 1, 1);
                GrdPostFlopButtons.Animate("PostFlop", new Animation(d =>
                {
                    GrdPostFlopButtons.Opacity = 0;
                }, 1, 0, Easing.Linear), 1, 1);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(" Error Betbarcontrol ResetBetbar"+ex.Message);
            }
        }

        public void ChangeBetBarValues(string ActionType, string objActionValues, string potValue, bool ispreflop, double BigBlind, string stakeType, string PlayerCredit)
        {
            try
            {
                // These fields are zeroed first. If a parse below throws, fields not yet assigned
                // stay at zero, while Betbar_IsPreFlop and action already hold the new call's
                // values.
                minValue = 0;
                playerCredit = 0;
                PotVal = 0;
                maxValue = 0;

                Betbar_IsPreFlop = ispreflop;
                action = ActionType;
                PotVal = (float)Convert.ToDouble(potValue);
                BB = BigBlind;
                playerCredit = (float)Convert.ToDouble(PlayerCredit);
                // The slider and button updates are queued to the main thread, so they take effect
                // after this method returns. Their errors land in the inner catch.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // The "BL" stake type hides the whole control and skips every other update
                        // below, including the range, the labels and ToggleItemTapped.
                        if (stakeType == "BL")
                        {

                            IsVisible = false;
                        }
                        else
                        {
                            // Only the top buttons' label depends on the stake type. Both still
                            // call CalculateBetAmountForAllIn either way.
                            if (stakeType == "PL")
                            {
                                btnPre1.ButtonText = "MAX";
                                btnPost1.ButtonText = "MAX";
                            }
                            else
                            {
                                btnPre1.ButtonText = "All In";
                                btnPost1.ButtonText = "All In";
                            }
                            // objActionValues is a comma list whose layout depends on ActionType.
                            // A null list leaves the slider range as it was, but the step, the
                            // labels and the toggle still run.
                            if (objActionValues != null)
                            {
                                var listActionVals = objActionValues.Split(',');

                                switch (ActionType)
                                {
                                    // "F,K,R" and "F,K,B" take entry 0 as the minimum and starting
                                    // value and entry 1 as the maximum. For example, "4,200" gives
                                    // a 4 to 200 range starting at 4. With fewer than two entries
                                    // the range is unchanged.
                                    case "F,K,R":
                                        if (listActionVals.Length > 1)
                                        {
                                            betbar.MinimumValue = (float)Convert.ToDouble(listActionVals[0]);
                                            betbar.LowerValue = (float)Convert.ToDouble(listActionVals[0]);
                                            // The chained assignment sets MaximumValue first, then
                                            // copies the same number into UpperValue, so the upper
                                            // thumb sits at the top of the range.
                                            betbar.UpperValue = betbar.MaximumValue = (float)Convert.ToDouble(listActionVals[1]);
                                        }
                                        break;
                                    // "F,L,R" skips entry 0 and uses entries 1 and 2, and it needs
                                    // at least three entries. For example, "2,4,200" gives a 4 to
                                    // 200 range starting at 4.
                                    case "F,L,R":
                                        if (listActionVals.Length > 2)
                                        {
                                            betbar.MinimumValue = (float)Convert.ToDouble(listActionVals[1]);
                                            betbar.LowerValue = (float)Convert.ToDouble(listActionVals[1]);
                                            betbar.UpperValue = betbar.MaximumValue = (float)Convert.ToDouble(listActionVals[2]);

                                        }
                                        break;

                                    // "F,L" hides the control, but the code after the switch still
                                    // runs on it. Any ActionType not listed leaves the range
                                    // unchanged.
                                    case "F,L":
                                        IsVisible = false;
                                        break;

                                    case "F,K,B":
                                        if (listActionVals.Length > 1)
                                        {
                                            betbar.MinimumValue = (float)Convert.ToDouble(listActionVals[0]);
                                            betbar.LowerValue = (float)Convert.ToDouble(listActionVals[0]);
                                            betbar.UpperValue = betbar.MaximumValue = (float)Convert.ToDouble(listActionVals[1]);
                                        }
                                        break;
                                }
                            }

                            // The step becomes the big blind narrowed to float, so plus and minus
                            // move by one big blind. minValue and maxValue then capture whatever
                            // range the switch left on the slider.
                            betbar.StepValue = (float)BB;
                            minValue = betbar.MinimumValue;
                            maxValue = betbar.MaximumValue;
                            if (Betbar_IsPreFlop)
                            {
                                // PreFlopBtn1 configures the bottom button btnPre5 with type
                                // prefix 1, and the prefix tells CalculateBetAmount which PreRange
                                // setting to read. A setting value matching none of the three
                                // cases leaves the button as the last call set it.
                                switch (SettingsImplementationChanges.PreFlopBtn1)
                                {
                                    case "Big Blind":
                                        btnPre5.ButtonText = SettingsImplementationChanges.PreRange1 + " BB";
                                        btnPre5.IsVisible = true;
                                        btnPre5.ButtonType = "1,BB";
                                        btnPre5.Opacity = 1;
                                        btnPre5.IsEnabled = true;
                                        // The preset amount is BB times the PreRange1 setting,
                                        // rounded to 2 places: BB 2 and range 2.5 give 5. Outside
                                        // minValue to maxValue the button stays visible at half
                                        // opacity but is disabled. The bounds themselves count as
                                        // inside.
                                        Double btn5val = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange1)), 2);
                                        if (btn5val < minValue)
                                        {
                                            btnPre5.Opacity = 0.5;
                                            btnPre5.IsEnabled = false;
                                        }
                                        else if (btn5val > maxValue)
                                        {
                                            btnPre5.Opacity = 0.5;
                                            btnPre5.IsEnabled = false;
                                        }

                                        break;
                                    // Unlike the "Big Blind" case, this case does not reset
                                    // Opacity or IsEnabled, so both keep whatever the previous
                                    // call left.
                                    case "Min":
                                        btnPre5.ButtonText = "Min";
                                        btnPre5.ButtonType = "1,Min";
                                        btnPre5.IsVisible = true;
                                        break;
                                    // "Disable" keeps a label on the button but hides it and sets
                                    // the type "Disable".
                                    case "Disable":
                                        btnPre5.ButtonText = SettingsImplementationChanges.PreRange1 + " BB";
                                        btnPre5.ButtonType = "Disable";
                                        btnPre5.IsVisible = false;
                                        break;
                                }


                                // PreFlopBtn2 drives btnPre4 with type prefix 2, using the same
                                // three cases and the PreRange2 setting.
                                switch (SettingsImplementationChanges.PreFlopBtn2)
                                {
                                    case "Big Blind":
                                        btnPre4.ButtonText = SettingsImplementationChanges.PreRange2 + " BB";
                                        btnPre4.IsVisible = true;
                                        btnPre4.ButtonType = "2,BB";
                                        btnPre4.Opacity = 1;
                                        btnPre4.IsEnabled = true;
                                        Double btn4val = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange2)), 2);
                                        if (btn4val < minValue)
                                        {
                                            btnPre4.Opacity = 0.5;
                                            btnPre4.IsEnabled = false;
                                        }
                                        else if (btn4val > maxValue)
                                        {
                                            btnPre4.Opacity = 0.5;
                                            btnPre4.IsEnabled = false;
                                        }

                                        break;
                                    case "Min":
                                        btnPre4.ButtonText = "Min";
                                        btnPre4.ButtonType = "2,Min";
                                        btnPre4.IsVisible = true;
                                        break;
                                    case "Disable":
                                        btnPre4.ButtonText = SettingsImplementationChanges.PreRange2 + " BB";
                                        btnPre4.ButtonType = "Disable";
                                        btnPre4.IsVisible = false;
                                        break;
                                }


                                // PreFlopBtn3 drives btnPre3 with type prefix 3 and the PreRange3
                                // setting.
                                switch (SettingsImplementationChanges.PreFlopBtn3)
                                {
                                    case "Big Blind":
                                        btnPre3.ButtonText = SettingsImplementationChanges.PreRange3 + " BB";
                                        btnPre3.IsVisible = true;
                                        btnPre3.ButtonType = "3,BB";
                                        btnPre3.Opacity = 1;
                                        btnPre3.IsEnabled = true;
                                        Double btn3val = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange3)), 2);
                                        if (btn3val < minValue)
                                        {
                                            btnPre3.Opacity = 0.5;
                                            btnPre3.IsEnabled = false;
                                        }
                                        else if (btn3val > maxValue)
                                        {
                                            btnPre3.Opacity = 0.5;
                                            btnPre3.IsEnabled = false;
                                        }

                                        break;
                                    case "Min":
                                        btnPre3.ButtonText = "Min";
                                        btnPre3.ButtonType = "3,Min";
                                        btnPre3.IsVisible = true;
                                        break;
                                    case "Disable":
                                        btnPre3.ButtonText = SettingsImplementationChanges.PreRange3 + " BB";
                                        btnPre3.ButtonType = "Disable";
                                        btnPre3.IsVisible = false;
                                        break;
                                }

                                // PreFlopBtn4 drives the second row's btnPre2 with type prefix 4
                                // and the PreRange4 setting.
                                switch (SettingsImplementationChanges.PreFlopBtn4)
                                {
                                    case "Big Blind":
                                        btnPre2.ButtonText = SettingsImplementationChanges.PreRange4 + " BB";
                                        btnPre2.IsVisible = true;
                                        btnPre2.ButtonType = "4,BB";
                                        btnPre2.Opacity = 1;
                                        btnPre2.IsEnabled = true;
                                        Double btn2val = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange4)), 2);
                                        if (btn2val < minValue)
                                        {
                                            btnPre2.Opacity = 0.5;
                                            btnPre2.IsEnabled = false;
                                        }
                                        else if (btn2val > maxValue)
                                        {
                                            btnPre2.Opacity = 0.5;
                                            btnPre2.IsEnabled = false;
                                        }

                                        break;
                                    case "Min":
                                        btnPre2.ButtonText = "Min";
                                        btnPre2.ButtonType = "4,Min";
                                        btnPre2.IsVisible = true;
                                        break;
                                    case "Disable":
                                        btnPre2.ButtonText = SettingsImplementationChanges.PreRange4 + " BB";
                                        btnPre2.ButtonType = "Disable";
                                        btnPre2.IsVisible = false;
                                        break;
                                }
                            }
                            else
                            {
                                // On the post-flop branch, PostFlopBtn1 to PostFlopBtn4 configure
                                // btnPost5 up to btnPost2. valu holds one preset's amount and is
                                // reset before each switch.
                                Double valu = 0;
                                switch (SettingsImplementationChanges.PostFlopBtn1)
                                {
                                    // "Disable" sets the text and hides the button but leaves its
                                    // ButtonType unchanged.
                                    case "Disable":
                                        btnPost5.ButtonText = SettingsImplementationChanges.PostRange1 + " Pt";
                                        btnPost5.IsVisible = false;
                                        break;
                                    case "Min":
                                        btnPost5.ButtonText = "Min";
                                        btnPost5.ButtonType = "1,Min";
                                        btnPost5.IsVisible = true;
                                        break;
                                    case "1/2 Pot":
                                        btnPost5.ButtonText = "1/2 Pt";
                                        btnPost5.ButtonType = "1,1/2";
                                        btnPost5.IsVisible = true;
                                        btnPost5.Opacity = 1;
                                        btnPost5.IsEnabled = true;
                                        // Half pot: a pot of 30 gives 15, which is then tested
                                        // against minValue and maxValue.
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.5), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        break;
                                    case "2/3 Pot":
                                        btnPost5.ButtonText = "2/3 Pt";
                                        btnPost5.ButtonType = "1,2/3";
                                        btnPost5.IsVisible = true;
                                        btnPost5.Opacity = 1;
                                        btnPost5.IsEnabled = true;
                                        // The 2/3 preset multiplies by 0.66, so a pot of 30 gives
                                        // 19.8. CalculateBetAmount uses the same factor, so the
                                        // enable check and the amount applied on a tap agree.
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.66), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        break;
                                    case "3/4 Pot":
                                        btnPost5.ButtonText = "3/4 Pt";
                                        btnPost5.ButtonType = "1,3/4";
                                        btnPost5.IsVisible = true;
                                        btnPost5.Opacity = 1;
                                        btnPost5.IsEnabled = true;
                                        // Three quarters: a pot of 30 gives 22.5.
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.75), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        break;
                                    case "% of Pot":
                                        btnPost5.ButtonText = SettingsImplementationChanges.PostRange1 + "% Pt";
                                        btnPost5.ButtonType = "1,%";
                                        btnPost5.IsVisible = true;
                                        btnPost5.Opacity = 1;
                                        btnPost5.IsEnabled = true;
                                        // PostRange1 is read as a whole percentage: 40 with a pot
                                        // of 30 gives 30 × 0.4 = 12.
                                        float val = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange1);
                                        valu = Math.Round(Convert.ToDouble(PotVal * (val / 100)), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost5.Opacity = 0.5;
                                            btnPost5.IsEnabled = false;
                                        }
                                        break;
                                }


                                // These are the same cases for PostFlopBtn2, applied to btnPost4
                                // with prefix 2 and the PostRange2 setting.
                                valu = 0;
                                switch (SettingsImplementationChanges.PostFlopBtn2)
                                {
                                    case "Disable":
                                        btnPost4.ButtonText = SettingsImplementationChanges.PostRange2 + " Pt";
                                        btnPost4.IsVisible = false;
                                        break;
                                    case "Min":
                                        btnPost4.ButtonText = "Min";
                                        btnPost4.ButtonType = "2,Min";
                                        btnPost4.IsVisible = true;
                                        break;
                                    case "1/2 Pot":
                                        btnPost4.ButtonText = "1/2 Pt";
                                        btnPost4.ButtonType = "2,1/2";
                                        btnPost4.IsVisible = true;
                                        btnPost4.Opacity = 1;
                                        btnPost4.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.5), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        break;
                                    case "2/3 Pot":
                                        btnPost4.ButtonText = "2/3 Pt";
                                        btnPost4.ButtonType = "2,2/3";
                                        btnPost4.IsVisible = true;
                                        btnPost4.Opacity = 1;
                                        btnPost4.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.66), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        break;
                                    case "3/4 Pot":
                                        btnPost4.ButtonText = "3/4 Pt";
                                        btnPost4.ButtonType = "2,3/4";
                                        btnPost4.IsVisible = true;
                                        btnPost4.Opacity = 1;
                                        btnPost4.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.75), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        break;
                                    case "% of Pot":
                                        btnPost4.ButtonText = SettingsImplementationChanges.PostRange2 + "% Pt";
                                        btnPost4.ButtonType = "2,%";
                                        btnPost4.IsVisible = true;
                                        btnPost4.Opacity = 1;
                                        btnPost4.IsEnabled = true;
                                        float val2 = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange2);
                                        valu = Math.Round(Convert.ToDouble(PotVal * (val2 / 100)), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost4.Opacity = 0.5;
                                            btnPost4.IsEnabled = false;
                                        }
                                        break;
                                }


                                // The same cases apply for PostFlopBtn3 on btnPost3, with prefix 3
                                // and the PostRange3 setting.
                                valu = 0;
                                switch (SettingsImplementationChanges.PostFlopBtn3)
                                {
                                    case "Disable":
                                        btnPost3.ButtonText = SettingsImplementationChanges.PostRange3 + " Pt";
                                        btnPost3.IsVisible = false;
                                        break;
                                    case "Min":
                                        btnPost3.ButtonText = "Min";
                                        btnPost3.ButtonType = "3,Min";
                                        btnPost3.IsVisible = true;
                                        break;
                                    case "1/2 Pot":
                                        btnPost3.ButtonText = "1/2 Pt";
                                        btnPost3.ButtonType = "3,1/2";
                                        btnPost3.IsVisible = true;
                                        btnPost3.Opacity = 1;
                                        btnPost3.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.5), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        break;
                                    case "2/3 Pot":
                                        btnPost3.ButtonText = "2/3 Pt";
                                        btnPost3.ButtonType = "3,2/3";
                                        btnPost3.IsVisible = true;
                                        btnPost3.Opacity = 1;
                                        btnPost3.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.66), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        break;
                                    case "3/4 Pot":
                                        btnPost3.ButtonText = "3/4 Pt";
                                        btnPost3.ButtonType = "3,3/4";
                                        btnPost3.IsVisible = true;
                                        btnPost3.Opacity = 1;
                                        btnPost3.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.75), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        break;
                                    case "% of Pot":
                                        btnPost3.ButtonText = SettingsImplementationChanges.PostRange3 + "% Pt";
                                        btnPost3.ButtonType = "3,%";
                                        btnPost3.IsVisible = true;
                                        btnPost3.Opacity = 1;
                                        btnPost3.IsEnabled = true;
                                        float val3 = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange3);
                                        valu = Math.Round(Convert.ToDouble(PotVal * (val3 / 100)), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost3.Opacity = 0.5;
                                            btnPost3.IsEnabled = false;
                                        }
                                        break;
                                }

                                // The same cases apply for PostFlopBtn4 on the second row's
                                // btnPost2, with prefix 4 and the PostRange4 setting.
                                valu = 0;
                                switch (SettingsImplementationChanges.PostFlopBtn4)
                                {
                                    case "Disable":
                                        btnPost2.ButtonText = SettingsImplementationChanges.PostRange4 + " Pt";
                                        btnPost2.IsVisible = false;
                                        break;
                                    case "Min":
                                        btnPost2.ButtonText = "Min";
                                        btnPost2.ButtonType = "4,Min";
                                        btnPost2.IsVisible = true;
                                        break;
                                    case "1/2 Pot":
                                        btnPost2.ButtonText = "1/2 Pt";
                                        btnPost2.ButtonType = "4,1/2";
                                        btnPost2.IsVisible = true;
                                        btnPost2.Opacity = 1;
                                        btnPost2.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.5), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        break;
                                    case "2/3 Pot":
                                        btnPost2.ButtonText = "2/3 Pt";
                                        btnPost2.ButtonType = "4,2/3";
                                        btnPost2.IsVisible = true;
                                        btnPost2.Opacity = 1;
                                        btnPost2.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.66), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        break;
                                    case "3/4 Pot":
                                        btnPost2.ButtonText = "3/4 Pt";
                                        btnPost2.ButtonType = "4,3/4";
                                        btnPost2.IsVisible = true;
                                        btnPost2.Opacity = 1;
                                        btnPost2.IsEnabled = true;
                                        valu = Math.Round(Convert.ToDouble(PotVal * 0.75), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        break;
                                    case "% of Pot":
                                        btnPost2.ButtonText = SettingsImplementationChanges.PostRange4 + "% Pt";
                                        btnPost2.ButtonType = "4,%";
                                        btnPost2.IsVisible = true;
                                        btnPost2.Opacity = 1;
                                        btnPost2.IsEnabled = true;
                                        float val4 = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange4);
                                        valu = Math.Round(Convert.ToDouble(PotVal * (val4 / 100)), 2);
                                        if (valu < minValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        else if (valu > maxValue)
                                        {
                                            btnPost2.Opacity = 0.5;
                                            btnPost2.IsEnabled = false;
                                        }
                                        break;
                                }
                            }
                            // This runs after the label updates for every stake type except "BL",
                            // including "F,L" where the control was just hidden. It flips the grid
                            // for the current street.
                            ToggleItemTapped();
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("BetBarControl ChangeBetBarValues[INNER] : " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("BetBarControl ChangeBetBarValues : " + ex.Message);
            }
        }

        /// <summary>
        /// Handles a tap on preset rows 1 to 4. ButtonType has the form "&lt;setting
        /// number&gt;,&lt;kind&gt;": the number picks which PreRange or PostRange setting to read,
        /// and the kind picks the formula, using the same factors as ChangeBetBarValues.
        /// </summary>
        void CalculateBetAmount(string ButtonType, double ButtonValue)
        {
            try
            {
                AnimationCLS.ifBetBarThumbScrolled = false;
                // BetAmount starts at the cached minimum. A type that no branch recognises reaches
                // the clamp below with LowerValue unmoved, and the event reports the slider's
                // current value.
                Double BetAmount = minValue;
                if (Betbar_IsPreFlop)
                {
                    // A type without a comma, such as "AllIn", throws when typeVal[1] is read. The
                    // catch logs the error and no event is raised.
                    var typeVal = ButtonType.Split(',');
                    if (typeVal[1] == "BB")
                    {
                        if (typeVal[0] == "4")
                        {
                            // For example, "4,BB" with BB 2 and PreRange4 set to 3 gives
                            // LowerValue 6.
                            BetAmount = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange4)), 2);
                            betbar.LowerValue = (float)BetAmount;
                        }
                        else if (typeVal[0] == "3")
                        {
                            BetAmount = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange3)), 2);
                            betbar.LowerValue = (float)BetAmount;
                        }
                        else if (typeVal[0] == "2")
                        {
                            BetAmount = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange2)), 2);
                            betbar.LowerValue = (float)BetAmount;
                        }
                        else if (typeVal[0] == "1")
                        {
                            BetAmount = Math.Round(Convert.ToDouble(BB * (float)Convert.ToDouble(SettingsImplementationChanges.PreRange1)), 2);
                            betbar.LowerValue = (float)BetAmount;
                        }
                    }
                    else if (typeVal[1] == "Min")
                    {
                        // "Min" uses the slider's own MinimumValue, not the cached minValue.
                        BetAmount = betbar.MinimumValue;
                        betbar.LowerValue = (float)BetAmount;
                    }
                }
                else
                {
                    var typeVal = ButtonType.Split(',');
                    // The post-flop kinds are separate if tests, but at most one can match, since
                    // each compares the same part to a different string.
                    if (typeVal[1] == "1/2")
                    {
                        BetAmount = Math.Round(Convert.ToDouble(PotVal * 0.5), 2);
                        betbar.LowerValue = (float)BetAmount;
                    }
                    if (typeVal[1] == "2/3")
                    {
                        BetAmount = Math.Round(Convert.ToDouble(PotVal * 0.66), 2);
                        betbar.LowerValue = (float)BetAmount;
                    }
                    if (typeVal[1] == "3/4")
                    {
                        BetAmount = Math.Round(Convert.ToDouble(PotVal * 0.75), 2);
                        betbar.LowerValue = (float)BetAmount;
                    }
                    if (typeVal[1] == "%")
                    {
                        // For "%", the number picks PostRange1 to PostRange4. Any other number
                        // leaves val at 0, which gives a 0 amount that the clamp then raises to
                        // MinimumValue.
                        float val = 0;
                        if (typeVal[0] == "4")
                        {
                            val = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange4);
                        }
                        else if (typeVal[0] == "3")
                        {
                            val = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange3);
                        }
                        else if (typeVal[0] == "2")
                        {
                            val = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange2);
                        }
                        else if (typeVal[0] == "1")
                        {
                            val = (float)Convert.ToDouble(SettingsImplementationChanges.PostRange1);
                        }
                        BetAmount = Math.Round(Convert.ToDouble(PotVal * (val / 100)), 2);
                        betbar.LowerValue = (float)BetAmount;
                    }
                    if (typeVal[1] == "Min")
                    {
                        BetAmount = betbar.MinimumValue;
                        betbar.LowerValue = (float)BetAmount;
                    }
                }

                // The amount is clamped to the slider's current bounds, and every branch raises
                // the event. For example, a pot of 200 with 3/4 gives 150; with MaximumValue 120
                // the bar is set to 120 and 120 is reported.
                if (BetAmount < betbar.MinimumValue)
                {
                    BetAmount = betbar.MinimumValue;
                    betbar.LowerValue = (float)BetAmount;
                    OnBetbarValueChange.Invoke(action, betbar.LowerValue);
                }
                else if (BetAmount > betbar.MaximumValue)
                {
                    BetAmount = betbar.MaximumValue;
                    betbar.LowerValue = (float)BetAmount;
                    OnBetbarValueChange.Invoke(action, betbar.LowerValue);
                }
                else
                {
                    OnBetbarValueChange.Invoke(action, betbar.LowerValue);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("BetBarControl CalculateBetAmount : " + ex.Message);
            }
        }

        /// <summary>
        /// Both grids' top buttons are wired here. The bar moves to MaximumValue rounded to 2
        /// places and reports it, whatever the button's type or label.
        /// </summary>
        void CalculateBetAmountForAllIn(string ButtonType, double ButtonValue)
        {
            try
            {
                AnimationCLS.ifBetBarThumbScrolled = false;
                float maxvalu = (float)Math.Round(Convert.ToDouble(betbar.MaximumValue), 2);
                betbar.LowerValue = maxvalu;
                OnBetbarValueChange.Invoke(action, betbar.LowerValue);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("BetBarControl CalculateBetAmountForAllIn : " + ex.Message);
            }
        }
        private async void CSTRangeSliderCommon_LowerValueChanged(object sender, EventArgs e)
        {
            try
            {
                var slider = (CSTRangeSliderCommon)sender;
                // This drag path sets the flag to true, the reverse of the button handlers, and
                // forwards the slider's LowerValue as it is.
                AnimationCLS.ifBetBarThumbScrolled = true;
                OnBetbarValueChange.Invoke(action, slider.LowerValue);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("betbar CSTRangeSliderCommon_LowerValueChanged : " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the bar from an amount string. float.Parse uses the current culture and has no try
        /// here, so a string it rejects throws to the caller. Otherwise
        /// ValidateAmountAndSendToRaise clamps the value and reports it.
        /// </summary>
        public void SetbetBarValues(string value)
        {
            betbar.LowerValue = float.Parse(value);
            ValidateAmountAndSendToRaise(betbar.LowerValue);
        }

        /// <summary>
        /// Applies one key to the KeyPadValues buffer and reparses the whole buffer each time, so
        /// the bar follows the typed number digit by digit. The buffer keeps the raw digits while
        /// the bar is clamped: with MaximumValue 100, typing 5, 0, 0 leaves "500" in the buffer and
        /// 100 on the bar.
        /// </summary>
        void KeyPadButtonPressed(string KeyPadBtnValue)
        {
            try
            {
                switch (KeyPadBtnValue)
                {
                    // The digit cases differ only in the character appended. Each one reparses the
                    // whole buffer and passes the result to the clamp.
                    case "down1":
                        KeyPadValues.Add("1");
                        // If the joined buffer does not parse, float.Parse throws and the empty
                        // catch below swallows it. The key stays in the buffer.
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down2":
                        KeyPadValues.Add("2");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down3":
                        KeyPadValues.Add("3");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down4":
                        KeyPadValues.Add("4");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down5":
                        KeyPadValues.Add("5");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down6":
                        KeyPadValues.Add("6");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down7":
                        KeyPadValues.Add("7");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down8":
                        KeyPadValues.Add("8");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down9":
                        KeyPadValues.Add("9");
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "down0":
                        KeyPadValues.Add("0");
                        betbar.LowerValue= float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    case "pointdown":
                        // A number takes one point, so a second tap of the point key adds none.
                        if (!KeyPadValues.Contains(".")) KeyPadValues.Add(".");
                        // A point typed first leaves "." alone, which float.Parse rejects, and the
                        // catch below swallows that exception. Where the culture's decimal
                        // separator is a point, a following 5 makes ".5", which parses to 0.5.
                        betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                        ValidateAmountAndSendToRaise(betbar.LowerValue);
                        break;
                    // Backspace drops the last character and reparses: "12.5" becomes "12.", which
                    // parses to 12. With one character left it only clears the buffer, so the bar
                    // and the last reported value stay as they were.
                    case "backdown":
                        if (KeyPadValues.Count > 1)
                        {
                            KeyPadValues.RemoveAt(KeyPadValues.Count - 1);
                            betbar.LowerValue = float.Parse(String.Join("", KeyPadValues));
                            ValidateAmountAndSendToRaise(betbar.LowerValue);
                        }
                        else if (KeyPadValues.Count == 1)
                        {
                            KeyPadValues.Clear();
                        }
                        break;
                  
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Clamps a typed amount to the slider range and reports it. Strictly inside the range, or
        /// exactly at MinimumValue through the final else, the value is used as typed. At or above
        /// MaximumValue it becomes the maximum, and below MinimumValue it becomes the minimum. With
        /// a range of 4 to 100: 50 stays 50, 100 and 150 give 100, 3 gives 4, and 4 stays 4.
        /// </summary>
        void ValidateAmountAndSendToRaise(float enteredBetAmount)
        {
            if (enteredBetAmount > betbar.MinimumValue && enteredBetAmount < betbar.MaximumValue)
            {
                betbar.LowerValue = enteredBetAmount;
                OnBetbarValueChange.Invoke(action, betbar.LowerValue);
            }
            else if (enteredBetAmount >= betbar.MaximumValue)
            {
                betbar.LowerValue = betbar.MaximumValue;
                OnBetbarValueChange.Invoke(action, betbar.LowerValue);
            }
            else if (enteredBetAmount < betbar.MinimumValue)
            {
                betbar.LowerValue = betbar.MinimumValue;
                OnBetbarValueChange.Invoke(action, betbar.LowerValue);
            }
            else
            {
                betbar.LowerValue = enteredBetAmount;
                OnBetbarValueChange.Invoke(action, betbar.LowerValue);
            }
        }

        /// <summary>
        /// Destructor, Disposes of unmanaged resources.
        /// </summary>
        ~CSTGameTableBetBarControl()
        {
            // The finalizer routes to the public Dispose, so finalization and an explicit call
            // take the same path.
            Dispose();
        }

        /// <summary>
        /// Dispose method to clean all the resources during destroy
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Because finalization is suppressed after Dispose(true), a control that was disposed
            // explicitly does not run its finalizer later.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposed - To detect redundant calls
        /// </summary>
        bool disposed = false;
        // The handle does not own descriptor 0: disposing it must not close a descriptor the app is using (its socket).
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(System.IntPtr.Zero, false);

        /// <summary>
        ///  Dispose of unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes a second call return at once, so the handle is released no
            // more than once.
            if (disposed)
                return;
            if (disposing)
            {
                // Only the handle field is released here.
                handle.Dispose();
            }
            disposed = true;
        }
    }
}
