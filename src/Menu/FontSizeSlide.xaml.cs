/*
 * Acts as a three-way font size picker for Small, Medium and Large. Each tap handler shows only
 * the tapped option's check mark by setting its opacity to 1 and the other two to 0, then raises
 * FontSizeCommand with the matching name. FontSizeViewLoad sets the same marks from a given name
 * without raising the event, so a caller can show an earlier choice. Errors are caught and written
 * to the trace log rather than thrown.
 */
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FontSizeSlide : ContentView
    {
        /// <summary>
        /// Subscribers receive "Small", "Medium" or "Large"; with no subscriber, a tap only updates
        /// the marks.
        /// </summary>
        public event FontSizeCommandDelegate FontSizeCommand;
        public FontSizeSlide()
        {
            InitializeComponent();
           
        }

        void OnItemSmallClick(object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 1;
                Chk_Medium.Opacity = 0;
                Chk_Large.Opacity = 0;
                // Raised after the marks change, so if a subscriber throws, the new mark stays
                // shown and the error is logged.
                FontSizeCommand?.Invoke("Small");
                  
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemSmallClick "+ex.Message.ToString());
            }
        }

        void OnItemMediumClick(object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 0;
                Chk_Medium.Opacity = 1;
                Chk_Large.Opacity = 0;
                FontSizeCommand?.Invoke("Medium");

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemMediumClick " + ex.Message.ToString());
            }
        }

        void OnItemLargeClick(object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 0;
                Chk_Medium.Opacity = 0;
                Chk_Large.Opacity = 1;
                FontSizeCommand?.Invoke("Large");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemLargeClick " + ex.Message.ToString());
            }
        }


        /// <summary>
        /// Any name other than the three exact, case-sensitive strings, including null, leaves the
        /// marks as they were.
        /// </summary>
        public void FontSizeViewLoad(string StrName)
        {
            try
            {
                if (StrName == "Small")
                {
                    Chk_Small.Opacity = 1;
                    Chk_Medium.Opacity = 0;
                    Chk_Large.Opacity = 0;
                }
                else if (StrName == "Medium")
                {
                    Chk_Small.Opacity = 0;
                    Chk_Medium.Opacity = 1;
                    Chk_Large.Opacity = 0;

                }
                else if (StrName == "Large")
                {
                    Chk_Small.Opacity = 0;
                    Chk_Medium.Opacity = 0;
                    Chk_Large.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemLargeClick " + ex.Message.ToString());
            }
        }
    }
}
