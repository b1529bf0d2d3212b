/*
 * A Xamarin.Forms view that shows a two-section collapsible menu whose game options behave like
 * radio buttons. Each option is a pair of overlaid images: the plain-named image at opacity 1 with
 * its "1"-suffixed twin at 0 means unselected, and the reverse means selected. Each option handler
 * swaps its own pair, resets each other pair to unselected, and then raises ClubItemClicked with a
 * fixed string key. OnLobbyClick and OnGlobalClick work the same way for the section headers,
 * using the Up/Down arrow images both as the display and as the open/closed state. No field holds
 * the current choice, so opacity is the only record of what is selected.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareerMainMenu : ContentView
    {
        #region Events
        /// <summary>
        /// Invoked with a string key naming the tapped option. Handlers call it directly with no
        /// null check, so a subscriber has to be attached before the user can tap any option.
        /// </summary>
        public event CareerMenuDelegate ClubItemClicked;
        #endregion

        /// <summary>
        /// Starts with the lobby section expanded and the global section collapsed.
        /// </summary>
        public CareerMainMenu()
        {
            // Must run first, because it creates the named elements that the lines below and every
            // handler refer to.
            InitializeComponent();

            // Lets XAML bindings resolve against this view's own members.
            BindingContext = this;
            LobbyMenu.IsVisible = true;
            GlobalMenu.IsVisible = false;
        }

        void OnCashGameTexasClick(object sender, EventArgs args)
        {
            // Checks whether the selected image is currently hidden, which means this option is
            // not selected. Only then are the pairs swapped. If the option is tapped again while
            // already selected, the resets are skipped but the event is still raised.
            if (RB_TexasImageLB1.Opacity == 0)
            {
                // Shows Texas as selected, then returns each of the other seven pairs to the
                // unselected state, so only one option ever looks selected.
                RB_TexasImageLB1.Opacity = 1;
                RB_TexasImageLB.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;
            }
            
            // The event fires on every tap, so subscribers can receive the same key several times
            // in a row.
            ClubItemClicked("CashGameTexas");
        }
        
        void OnCashGameOmahaClick(object sender, EventArgs args)
        {
            // Same guard-and-swap pattern as the Texas handler, this time selecting the Omaha
            // pair.
            if (RB_OmahaImageLB1.Opacity == 0)
            {
                RB_OmahaImageLB1.Opacity = 1;
                RB_OmahaImageLB.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;
            }

            // Subscribers compare against this exact string, so changing it changes what they see.
            ClubItemClicked("CashGameOmaha");
        }
        
        void OnCashGameTexasRITClick(object sender, EventArgs args)
        {
            // Here the plain image is hidden and the "1" image is shown, which is the selected
            // state for this pair.
            if (RB_TRIT1.Opacity == 0)
            {
                RB_TRIT.Opacity = 0;
                RB_TRIT1.Opacity = 1;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;
            }
            // The key string is reported exactly as written, which does not match the handler name
            // letter for letter.
            ClubItemClicked("CashGameTexasRTI");
        }
        
        void OnCashGameOmahaRITClick(object sender, EventArgs args)
        {
            // Selects this pair and resets the other eight. The TRIT pair is reset twice, but the
            // second reset writes the same values, so the outcome is unchanged.
            if (RB_ORIT1.Opacity == 0)
            {
                RB_ORIT.Opacity = 0;
                RB_ORIT1.Opacity = 1;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;
            }
            ClubItemClicked("CashGameOmahaRTI");
        }

        void OnCashGameOmaha5CardClick(object sender, EventArgs args)
        {
            // Every other option, including the RIT 5-card pair next to it, goes back to
            // unselected, so the two 5-card choices cannot both appear selected.
            if (RB_O5Card1.Opacity == 0)
            {
                RB_O5Card.Opacity = 0;
                RB_O5Card1.Opacity = 1;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;
            }
            // Like the other handlers, this raises the event regardless of whether the guard above
            // ran.
            ClubItemClicked("CashGameOmaha5Card");

        }

        void OnCashGameOmahaRIT5CardClick(object sender, EventArgs args)
        {
            // Mirrors the plain 5-card handler with the roles of the two 5-card pairs reversed.
            if (RB_ORIT5Card1.Opacity == 0)
            {
                RB_ORIT5Card.Opacity = 0;
                RB_ORIT5Card1.Opacity = 1;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;
            }
            ClubItemClicked("CashGameOmahaRIT5Card");
        }

        void OnGlobalSNGClick(object sender, EventArgs args)
        {
            // Clears every other option when SNG is selected.
            if (RB_SNGGTImage1.Opacity == 0)
            {
                // Shows the SNG pair as selected before the loop of resets below clears the rest.
                RB_SNGGTImage1.Opacity = 1;
                RB_SNGGTImage.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;
            }
            
            ClubItemClicked("GlobalSNG");
        }

        void OnGlobalMTTClick(object sender, EventArgs args)
        {
            // Clears every other option when MTT is selected.
            if (RB_MTTGTImage1.Opacity == 0)
            {
                // Shows the MTT pair as selected. The surrounding steps match the SNG handler,
                // with the two tournament pairs swapped.
                RB_MTTGTImage1.Opacity = 1;
                RB_MTTGTImage.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;
            }

            ClubItemClicked("GlobalMTT");
        }

        void OnLobbyClick(object sender, EventArgs args)
        {
            // Acts as a toggle. If the lobby header shows UpLG (collapsed), the lobby opens. If it
            // shows DownLG (expanded), the lobby closes. Both branches leave the global section
            // and tornament hidden and reset the global arrow to UpGT. If neither arrow has
            // opacity 1, nothing changes.
            if (UpLG.Opacity == 1)
            {
                DownLG.Opacity = 1;
                UpLG.Opacity = 0;
                
                LobbyMenu.IsVisible = true;

                DownGT.Opacity = 0;
                UpGT.Opacity = 1;

                GlobalMenu.IsVisible = false;
                tornament.IsVisible = false;
            }
            else if (DownLG.Opacity == 1)
            {
                DownLG.Opacity = 0;
                UpLG.Opacity = 1;

                LobbyMenu.IsVisible = false;

                DownGT.Opacity = 0;
                UpGT.Opacity = 1;

                GlobalMenu.IsVisible = false;
                tornament.IsVisible = false;
            }
        }

        void OnGlobalClick(object sender, EventArgs args)
        {
            // Acts as a toggle for the global section, which opens GlobalMenu and tornament
            // together. For example, with the lobby open, a tap finds UpGT at 1, hides the lobby,
            // shows both global elements and flips the arrow to DownGT. A second tap then takes
            // the DownGT branch and hides everything, leaving both sections collapsed.
            if (UpGT.Opacity == 1)
            {
                DownLG.Opacity = 0;
                UpLG.Opacity = 1;

                LobbyMenu.IsVisible = false;

                DownGT.Opacity = 1;
                UpGT.Opacity = 0;

                GlobalMenu.IsVisible = true;
                tornament.IsVisible = true;
            }
            else if(DownGT.Opacity == 1)
            {
                DownLG.Opacity = 0;
                UpLG.Opacity = 1;

                LobbyMenu.IsVisible = false;

                DownGT.Opacity = 0;
                UpGT.Opacity = 1;

                GlobalMenu.IsVisible = false;
                tornament.IsVisible = false;
            }
        }
    }
}
