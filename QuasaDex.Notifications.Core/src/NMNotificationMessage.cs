/*
 * Messenger payload for a notification that reached the app, whose properties can only be set
 * through the constructor; NMNotificationApp forwards its fields to OnNotification.
 */
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System;

namespace QuasaDex.Notifications.Core
{
    public class NMNotificationMessage : MvxMessage
    {
        public string Title { get; private set; }
        public bool AppWasInForeground { get; private set; }
        public NMNotificationType Type { get; private set; }
        public string ActionIdentifier { get; private set; }
        public IDictionary<string, string> UserInfo { get; private set; }

        /// <summary>
        /// Action identifier and user info default to null, so receivers must allow either to be
        /// missing.
        /// </summary>
        public NMNotificationMessage(object sender, string title, bool appWasInForeground, NMNotificationType type, string actionIdentifier = null, IDictionary<string, string> userInfo = null) 
                : base(sender)
        {
            Title = title;
            AppWasInForeground = appWasInForeground;
            Type = type;
            ActionIdentifier = actionIdentifier;
            UserInfo = userInfo;
        }
    }
}
