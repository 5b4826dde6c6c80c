// Stand-in for Android.App notifications, pending intents and alarms of Mono.Android: posted notifications are printed and kept in AndroidDevice.Notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        Light = 4,
        All = -1
    }

    public enum NotificationImportance
    {
        Default = 3,
        High = 4
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x8000000
    }

    public class Notification : Java.Lang.Object, IParcelable
    {
        public string ChannelId { get; internal set; }

        public string ContentTitle { get; internal set; }

        public string ContentText { get; internal set; }

        public int SmallIcon { get; internal set; }

        public PendingIntent ContentIntent { get; internal set; }

        public Action[] Actions { get; internal set; } = new Action[0];

        public override string ToString()
            => $"{ContentTitle}: {ContentText}" + string.Concat(Actions.Select(a => $" [{a.Title}]"));

        public class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent)
            {
                Icon = icon;
                Title = title;
                ActionIntent = intent;
            }

            public int Icon { get; }

            public string Title { get; }

            public PendingIntent ActionIntent { get; }
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public string Description { get; set; }

        public int LightColor { get; set; }

        public bool ShouldShowLights { get; private set; }

        public void EnableLights(bool lights) => ShouldShowLights = lights;
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Shared = new NotificationManager();
        readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel) => _channels[channel.Id] = channel;

        /// <summary>
        /// Unlike Android from API 26 on, which drops a notification whose channel was never
        /// created, this posts it whatever its ChannelId.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            if (!AndroidDevice.NotificationsEnabled) return;
            lock (AndroidDevice.Notifications)
            {
                AndroidDevice.Notifications[id] = notification;
            }
            AndroidDevice.Show("notification", notification.ToString());
        }

        public void Cancel(int id)
        {
            lock (AndroidDevice.Notifications)
            {
                AndroidDevice.Notifications.Remove(id);
            }
        }

        public void CancelAll()
        {
            lock (AndroidDevice.Notifications)
            {
                AndroidDevice.Notifications.Clear();
            }
        }
    }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Context _context;
        readonly bool _broadcast;

        PendingIntent(Context context, int requestCode, Intent intent, bool broadcast)
        {
            _context = context;
            RequestCode = requestCode;
            Intent = intent;
            _broadcast = broadcast;
        }

        public int RequestCode { get; }

        public Intent Intent { get; }

        /// <summary>
        /// The flags are ignored: unlike Android, NoCreate never gives null, and UpdateCurrent and
        /// CancelCurrent have no effect; each call makes a new pending intent.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, requestCode, intent, true);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, requestCode, intent, false);

        // Runs the intent as the system would: a broadcast or an activity start.
        public void Send()
        {
            if (_broadcast)
            {
                _context.SendBroadcast(Intent);
            }
            else
            {
                _context.StartActivity(Intent);
            }
        }

        // Two pending intents match when kind, request code, action, data and component match (extras do not count).
        internal bool Matches(PendingIntent other)
            => other != null && other._broadcast == _broadcast && other.RequestCode == RequestCode && other.Intent.Action == Intent.Action
               && other.Intent.Data?.ToString() == Intent.Data?.ToString() && other.Intent.ComponentType == Intent.ComponentType;
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3
    }

    public class AlarmManager : Java.Lang.Object
    {
        internal static readonly AlarmManager Shared = new AlarmManager();
        readonly List<(PendingIntent Operation, Timer Timer)> _alarms = new List<(PendingIntent, Timer)>();

        /// <summary>
        /// Unlike Android, where Set is inexact from API 19 on, this fires after the exact delay.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Cancel(operation);
            var now = type == AlarmType.Rtc || type == AlarmType.RtcWakeup ? Java.Lang.JavaSystem.CurrentTimeMillis() : SystemClock.ElapsedRealtime();
            var delay = Math.Max(0, triggerAtMillis - now);
            var timer = new Timer(_ =>
            {
                lock (_alarms)
                {
                    _alarms.RemoveAll(a => a.Operation == operation);
                }
                operation.Send();
            });
            lock (_alarms)
            {
                _alarms.Add((operation, timer));
            }
            timer.Change(delay, Timeout.Infinite);
        }

        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation) => Set(type, triggerAtMillis, operation);

        public void Cancel(PendingIntent operation)
        {
            lock (_alarms)
            {
                foreach (var alarm in _alarms.Where(a => a.Operation.Matches(operation)).ToList())
                {
                    alarm.Timer.Dispose();
                    _alarms.Remove(alarm);
                }
            }
        }
    }
}

namespace Android.OS
{
    public static class SystemClock
    {
        public static long ElapsedRealtime() => Environment.TickCount64;
    }
}
