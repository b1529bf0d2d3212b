// Stand-in for Stormlion.ImageCropper: Show opens the phone's picker; the file the user picks (Device: "pick PATH")
// is handed to Success as it is (no cropping on this machine).
using System;
using Xamarin.Forms;

namespace Stormlion.ImageCropper
{
    public class ImageCropper
    {
        /// <summary>The cropper waiting for the user to pick a file, if any.</summary>
        public static ImageCropper Open { get; private set; }

        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }
        public Action<string> Success { get; set; }

        public void Show(Page page) => Open = this;

        /// <summary>The user picks a file: the waiting cropper gets it. False when no picker is open.</summary>
        public static bool Pick(string imageFile)
        {
            var cropper = Open;
            Open = null;
            if (cropper == null) return false;
            cropper.Success?.Invoke(imageFile);
            return true;
        }
    }
}
