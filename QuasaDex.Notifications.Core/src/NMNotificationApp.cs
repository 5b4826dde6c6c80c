/*
 * Base app that subscribes to notification messages on the MvvmCross messenger during Initialize
 * and passes each message's fields to an overridable OnNotification hook.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.MvvmCross.Core;

namespace QuasaDex.Notifications.Core
{
    /// <summary>
    /// Przyjmuje NotificationMessage i przekazuje parametry do metody OnNotification
    /// </summary>
    public abstract class NMNotificationApp : NMApp
    {
        private IMvxMessenger _messenger;
        /// <summary>
        /// Kept as a field because an MvvmCross subscription ends once its token is
        /// garbage-collected.
        /// </summary>
        private MvxSubscriptionToken _localNotificationMessageToken;

        public override void Initialize()
        {
            base.Initialize();

            _messenger = Mvx.Resolve<IMvxMessenger>();
            _localNotificationMessageToken = _messenger.Subscribe<NMNotificationMessage>(OnNotificationMessage);
        }

        private void OnNotificationMessage(NMNotificationMessage message)
        {
            OnNotification(message.Title, message.AppWasInForeground, message.Type, message.ActionIdentifier, message.UserInfo);
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to react to local or push notifications
        /// and to the action the user chose.
        /// </summary>
        protected virtual void OnNotification(string title, bool appWasInForeground, NMNotificationType type, string actionIdentifier, IDictionary<string, string> userInfo)
        {
            
        }
    }
}
