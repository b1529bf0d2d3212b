using Android.Widget;

namespace MisaZa.UtilityClasses
{
    public static class CustomToast
    {
        /// <summary>
        /// Shows a short toast message.
        /// </summary>
        public static void ShortMessage(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Shows a long toast message.
        /// </summary>
        public static void LongMessage(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }
    }
}
