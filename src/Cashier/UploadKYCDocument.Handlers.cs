/*
 * Runs the KYC popup: the player fills four text fields, picks an image for each of two documents,
 * then submits them through the popup's own CashierViewModel. PickImage serves both image slots
 * and stores the accepted bytes through the callback it is given. PanImageArray and
 * AdharImageArray therefore stay null until a picture of 2 MB or less is chosen, and become null
 * again after the slot's delete button. Submission checks the fields and then both arrays before
 * uploading, and closes the popup only when the upload reports success.
 */
using MisaZa.LanguageHelpers;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Cashier;
using Rg.Plugins.Popup.Services;
using Stormlion.ImageCropper;
using System;
using System.IO;
using Xamarin.Forms;

namespace MisaZa.Views.Cashier
{
    public partial class UploadKYCDocument : Rg.Plugins.Popup.Pages.PopupPage
    {
        Grid MainGrid;
        Label lblKycPopup, KycNote1, LblSubmitButton;
        Image ImgClosePopup, KYCDocument1, KYCDocument2, SubmitButton, delete1Image, delete2Image;
        NativeEntry lblPanNo, lblAdharNo, txt_FirstName, txt_LastName;
        ActivityIndicator LoginPageLoder;

        /// <summary>A document may weigh 2 MB at most.</summary>
        const long MaxDocumentLength = 2 * 1024 * 1024;

        readonly CashierViewModel vm = new CashierViewModel();
        /// <summary>
        /// Null means no document has been chosen for that slot; OnSubmitButton requires both.
        /// </summary>
        byte[] PanImageArray, AdharImageArray;

        /// <summary>
        /// The KYC form: PAN and Aadhaar numbers, the player's name and an image of each card.
        /// </summary>
        public UploadKYCDocument()
        {
            InitializeComponent();
            // The translated note is bound on the popup and reused as the toast after a successful
            // upload.
            vm.KYCNote = (string)new TranslateExtension { Text = "lblKycNote" }.ProvideValue(null);
            BindingContext = vm;
        }

        /// <summary>
        /// Lets the player pick an image; one over 2 MB is refused.
        /// </summary>
        void PickImage(Image target, Action<byte[]> keep)
        {
            new ImageCropper()
            {
                AspectRatioX = 0,
                AspectRatioY = 0,
                Success = (imageFile) =>
                {
                    // The preview and toast are updated inside BeginInvokeOnMainThread, since
                    // Xamarin.Forms views are changed on the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            var bytes = File.ReadAllBytes(imageFile);
                            // An oversized file leaves the previous image and bytes in place.
                            if (bytes.Length > MaxDocumentLength)
                            {
                                CustomToast.ShortMessage("Please Select Document less than 2 MB");
                                return;
                            }
                            target.Source = ImageSource.FromFile(imageFile);
                            // The bytes are stored only after the preview is set, and only for
                            // accepted files.
                            keep(bytes);
                        }
                        catch (Exception ex)
                        {
                            ModCommon.TraceLog("Error UploadKYCDocument-PickImage " + ex.Message);
                        }
                    });
                }
            }.Show(this);
        }

        void OnImageClick(object sender, EventArgs e)
        {
            PickImage(KYCDocument1, bytes => PanImageArray = bytes);
        }

        void OnKYCDocument2(object sender, EventArgs e)
        {
            PickImage(KYCDocument2, bytes => AdharImageArray = bytes);
        }

        void OnDelete1Click(object sender, EventArgs e)
        {
            // Resets the slot to its placeholder image and drops the bytes, so submission asks for
            // a new pick.
            KYCDocument1.Source = "AddFiles";
            PanImageArray = null;
        }

        void OnDelete2Click(object sender, EventArgs e)
        {
            KYCDocument2.Source = "AddFiles";
            AdharImageArray = null;
        }

        /// <summary>
        /// Sends the form and both images to the server; on success the popup closes.
        /// </summary>
        async void OnSubmitButton(object sender, EventArgs e)
        {
            try
            {
                // IsNullOrWhiteSpace treats blanks-only entries as empty, and all four fields are
                // checked before the images.
                if (string.IsNullOrWhiteSpace(vm.PANCardNumber) || string.IsNullOrWhiteSpace(vm.AdharCardNumber)
                    || string.IsNullOrWhiteSpace(vm.PlayerFirstName) || string.IsNullOrWhiteSpace(vm.PlayerLastName))
                {
                    CustomToast.ShortMessage("Please fill all the fields.");
                    return;
                }
                if (PanImageArray == null || AdharImageArray == null)
                {
                    CustomToast.ShortMessage("Please select both documents.");
                    return;
                }
                // A false result keeps the popup open with everything the player entered.
                if (await vm.UploadKYCDocument(PanImageArray, AdharImageArray))
                {
                    CustomToast.ShortMessage(vm.KYCNote);
                    await PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument-OnSubmitButton " + ex.Message);
            }
        }

        async void OnBtnClosePopup(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument-OnBtnClosePopup " + ex.Message);
            }
        }
    }
}
