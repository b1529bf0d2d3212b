/*
 * Shows a message as a short toast through CustomToast; any exception the toast throws is written
 * to the trace log, so the caller never sees a failure.
 */
using System;
using MisaZa.UtilityClasses;
using Xamarin.Forms;

namespace MisaZa.Helpers
{
    public static class CustomAlertMessage
    {
        /// <summary>
        /// Shows a short alert message to the player.
        /// </summary>
        public static void OnShowCustomAlert(string message, Color color)
        {
            try
            {
                CustomToast.ShortMessage(message);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CustomAlertMessage-OnShowCustomAlert " + ex.Message);
            }
        }
    }
}
