/*
 * Android additions to the notification configuration, held in plain properties that the helper
 * reads each time it builds a notification or channel.
 */
using Android.Graphics;
using Android.Net;
using QuasaDex.Notifications.Core;

namespace QuasaDex.Notifications.Droid
{
    public interface INMNotificationConfigurationServiceAndroid : INMNotificationConfigurationService
    {
        bool Ring { get; set; }

        Uri RingUri { get; set; }

        bool Vibrate { get; set; }

        bool ShowLedLight { get; set; }

        Color NotificationColor { get; set; }
    }

    public class NMNotificationConfigurationServiceAndroid : NMNotificationConfigurationService, INMNotificationConfigurationServiceAndroid
    {
        public bool Ring { get; set; }

        public Uri RingUri { get; set; }

        public bool Vibrate { get; set; }

        public bool ShowLedLight { get; set; }

        /// <summary>
        /// White unless set; the flags start false, and a null RingUri makes the helper use the
        /// default notification sound.
        /// </summary>
        public Color NotificationColor { get; set; } = Color.White;
    }
}
