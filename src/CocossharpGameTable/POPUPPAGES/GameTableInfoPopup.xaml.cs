/*
 * Shows an info popup and reports how the user left it through one event, OnPopupCallBack. The
 * back button, a background tap and OnBtnClosePopup all pass "Close" to InvokePopup, and
 * OnBtnOkPopup passes "Ok". InvokePopup turns that string into event args with one flag set.
 */
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTableInfoPopup : PopupPage
    {
        public class OnPopupCallBackEvent : EventArgs
        {
            /// <summary>
            /// At most one flag is set per event, and an unrecognised result leaves both false.
            /// </summary>
            public Boolean btnCloseClicked, btnOkClicked;
        }

        public event EventHandler<OnPopupCallBackEvent> OnPopupCallBack;
        public GameTableInfoPopup()
        {
            InitializeComponent();
            // Background taps still reach OnBackgroundClicked, which reports them as a close.
            CloseWhenBackgroundIsClicked = false;
            BindingContext = this;
            HasKeyboardOffset = false;

            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.0,
                ScaleOut = 1.0,
                DurationIn = 200u,
                DurationOut = 200u,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };
        }
        protected override bool OnBackButtonPressed()
        {
            InvokePopup("Close");
            // Returning true marks the back press as handled, so the platform takes no further
            // action on it.
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            InvokePopup("Close");
            return true;
        }
        void InvokePopup(string popupResult)
        {
            // Copying the delegate to a local first means that if the last subscriber is removed
            // between the null check and the call, the call still has a delegate to run.
            EventHandler<OnPopupCallBackEvent> popupCallBack = OnPopupCallBack;
            OnPopupCallBackEvent res = new OnPopupCallBackEvent();
            if (popupCallBack != null)
            {
                // For example, "Ok" gives btnOkClicked true and btnCloseClicked false.
                switch(popupResult)
                {
                    case "Ok":
                        res.btnOkClicked = true;
                        break;
                    case "Close":
                        res.btnCloseClicked = true;
                        break;
                    default:
                        break;
                }
                popupCallBack(this, res);
            }
        }

        void OnBtnOkPopup(Object sender, EventArgs e)
        {
            InvokePopup("Ok");
        }
        void OnBtnClosePopup(Object sender, EventArgs e)
        {
            InvokePopup("Close");
        }
    }
}
