// Stand-in for the Android device itself: the activity stack, broadcasts, connectivity and what the screen would show, printed as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    public static class AndroidDevice
    {
        static readonly List<Activity> _activities = new List<Activity>();
        static readonly List<(Activity Caller, int RequestCode, string App)> _externalScreens = new List<(Activity, int, string)>();
        static bool _isConnected = true;
        static bool _clearing;
        static string _appDirectory;

        // Where the device shows alerts, notifications and opened apps.
        public static TextWriter Out { get; set; } = Console.Out;

        // A host may take over starting activities; it returns true when it handled the intent.
        public static Func<Context, Intent, bool> StartActivityHandler { get; set; }

        public static IReadOnlyList<Activity> Activities => _activities.ToArray();

        public static Activity TopActivity => _activities.LastOrDefault();

        // The other app on top of the app's screens (as the device printed it when it opened), or null
        public static string ExternalApp => _externalScreens.Count > 0 ? _externalScreens[^1].App : null;

        public static IList<Dialog> Dialogs { get; } = new List<Dialog>();

        // A dialog is in the window of the activity it was made for: seen while that activity is on top.
        public static Dialog ShownDialog => Dialogs.LastOrDefault(d => !(d.Context is Activity owner) || owner == TopActivity);

        public static IDictionary<int, Notification> Notifications { get; } = new Dictionary<int, Notification>();

        internal static List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers { get; } = new List<(BroadcastReceiver, IntentFilter)>();

        public static bool NotificationsEnabled { get; set; } = true;

        // The network switch; flipping it sends the connectivity broadcast.
        public static bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (_isConnected == value) return;
                _isConnected = value;
                Show("network", value ? "connected" : "disconnected");
                SendBroadcast(Application.Context, new Intent(Net.ConnectivityManager.ConnectivityAction));
            }
        }

        // The app's folder holding Resources/, Assets/ and the manifest: ANDROID_APP_DIR, else the first
        // folder with Resources/values found at or below the base directory or one of its parents.
        public static string AppDirectory
        {
            get => _appDirectory ??= FindAppDirectory();
            set => _appDirectory = value;
        }

        static string FindAppDirectory()
        {
            var fromEnvironment = Environment.GetEnvironmentVariable("ANDROID_APP_DIR");
            if (!string.IsNullOrEmpty(fromEnvironment)) return fromEnvironment;
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "Resources", "values"))) return dir.FullName;
                var child = dir.GetDirectories().OrderBy(d => d.Name)
                    .FirstOrDefault(d => Directory.Exists(Path.Combine(d.FullName, "Resources", "values")));
                if (child != null) return child.FullName;
            }
            return AppContext.BaseDirectory;
        }

        public static void Show(string what, string text) => Out.WriteLine($"[{what}] {text}");

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (StartActivityHandler?.Invoke(from, intent) == true) return;
            var caller = from as Activity;
            var type = intent.ComponentType ?? FindActivityFor(intent);
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                var app = ShowExternal(intent);
                if (app != null)
                {
                    // The other app is on top, and the app's screen beneath it stopped, until Back() returns from it.
                    _externalScreens.Add((caller, requestCode, app));
                    TopActivity?.PerformStop();
                }
                return;
            }
            Launch(type, intent, caller, requestCode);
        }

        static void Launch(Type type, Intent intent, Activity caller, int requestCode)
        {
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            // A cleared task's activities stop after the new one has started, as on a device; ClearTask is ignored
            // without NewTask.
            var cleared = intent.Flags.HasFlag(ActivityFlags.ClearTask | ActivityFlags.NewTask) ? _activities.ToArray() : new Activity[0];
            _clearing = true;
            if (cleared.Length == 0 && intent.Flags.HasFlag(ActivityFlags.ClearTop) && _activities.Any(a => a.GetType() == type))
            {
                var index = _activities.FindLastIndex(a => a.GetType() == type);
                foreach (var activity in _activities.Skip(index).ToArray()) activity.Finish();
            }
            _clearing = false;
            var top = TopActivity;
            if (attribute?.LaunchMode == LaunchMode.SingleTop && top?.GetType() == type)
            {
                top.PerformNewIntent(intent);
                return;
            }
            var started = (Activity)Activator.CreateInstance(type);
            started.Intent = intent;
            started.Caller = caller;
            started.RequestCodeFromCaller = requestCode;
            top?.PerformPause();
            _activities.Add(started);
            started.PerformCreate(null);
            if (!started.IsFinishing)
            {
                started.PerformStart();
                started.PerformResume();
                if (top != null && _activities.Contains(top))
                {
                    top.PerformStop();
                    if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) top.Finish();
                }
            }
            _clearing = true;
            foreach (var activity in cleared) activity.Finish();
            _clearing = false;
        }

        internal static void Finish(Activity activity)
        {
            var wasTop = activity == TopActivity;
            _activities.Remove(activity);
            activity.PerformPause();
            if (activity.Caller != null && activity.RequestCodeFromCaller >= 0)
            {
                activity.Caller.PostActivityResult(activity.RequestCodeFromCaller, activity.ResultCode, activity.ResultData);
            }
            if (wasTop && !_clearing && TopActivity != null && TopActivity.State > 0)
            {
                TopActivity.PerformStart();
                TopActivity.PerformResume();
            }
            activity.PerformDestroy();
            // its window goes, and the dialogs in it
            foreach (var dialog in Dialogs.Where(d => d.Context == activity).ToArray()) dialog.Close();
        }

        // The back key: leaves an external app, closes a dialog or goes back in the top activity.
        public static void Back()
        {
            if (_externalScreens.Count > 0)
            {
                var screen = _externalScreens[^1];
                _externalScreens.RemoveAt(_externalScreens.Count - 1);
                if (screen.Caller != null && screen.RequestCode >= 0) screen.Caller.PostActivityResult(screen.RequestCode, Result.Canceled, null);
                if (_externalScreens.Count == 0) ReturnToApp();
                return;
            }
            var dialog = ShownDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable) dialog.Cancel();
                return;
            }
            TopActivity?.OnBackPressed();
        }

        // The home key: the app goes to the background.
        public static void Home()
        {
            Show("home", "home screen");
            TopActivity?.PerformStop();
        }

        // Brings the app back from the background.
        public static void ReturnToApp()
        {
            TopActivity?.PerformStart();
            TopActivity?.PerformResume();
        }

        internal static Type FindActivityFor(Intent intent)
        {
            if (intent.Action == null) return null;
            return AppTypes(typeof(Activity)).FirstOrDefault(type => type.GetCustomAttributes<IntentFilterAttribute>().Any(f => Matches(f, intent)));
        }

        internal static IEnumerable<Type> AppTypes(Type baseType)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                var name = assembly.GetName().Name;
                if (name.StartsWith("System") || name.StartsWith("Microsoft") || name == "netstandard" || name.StartsWith("xunit")) continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types)
                {
                    if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && baseType.IsAssignableFrom(type)) yield return type;
                }
            }
        }

        static bool Matches(IntentFilterAttribute filter, Intent intent)
        {
            if (filter.Actions == null || !filter.Actions.Contains(intent.Action)) return false;
            var data = intent.Data;
            if (filter.DataScheme == null) return data == null;
            return data != null && filter.DataScheme == data.Scheme
                && (filter.DataHost == null || filter.DataHost == data.Host)
                && (filter.DataPathPrefix == null || (data.Path ?? "").StartsWith(filter.DataPathPrefix, StringComparison.Ordinal));
        }

        internal static void SendBroadcast(Context context, Intent intent)
        {
            foreach (var registered in Receivers.ToArray())
            {
                if (registered.Filter.Actions.Contains(intent.Action)) registered.Receiver.OnReceive(context, intent);
            }
            // Receivers declared in the manifest by their attributes
            foreach (var type in AppTypes(typeof(BroadcastReceiver)))
            {
                if (type.GetCustomAttributes<IntentFilterAttribute>().Any(f => Matches(f, intent)))
                {
                    ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(context, intent);
                }
            }
        }

        // Shows the other app that takes the intent; what it printed, or null when the device's home screen took it
        static string ShowExternal(Intent intent)
        {
            var extras = intent.Extras;
            if (intent.Action == Intent.ActionChooser)
            {
                Show("chooser", extras.GetString(Intent.ExtraTitle));
                return ShowExternal((Intent)extras.GetParcelable(Intent.ExtraIntent));
            }
            if (intent.Categories.Contains(Intent.CategoryHome))
            {
                Home();
                return null;
            }
            if (intent.Action == Intent.ActionSend || intent.Data?.Scheme == "mailto")
            {
                var to = intent.GetStringArrayExtra(Intent.ExtraEmail) is string[] list ? string.Join(", ", list) : intent.Data?.SchemeSpecificPart;
                return ShowApp("mail", $"to: {to}; subject: {extras?.GetString(Intent.ExtraSubject)}; text: {extras?.GetString(Intent.ExtraText)}");
            }
            if (intent.Selector?.Categories.Contains(Intent.CategoryAppEmail) == true) return ShowApp("mail", "mail app opened");
            if (intent.Action == Intent.ActionView && intent.Data != null) return ShowApp("browser", intent.Data.ToString());
            return ShowApp("intent", intent.ToString());
        }

        static string ShowApp(string what, string text)
        {
            Show(what, text);
            return $"[{what}] {text}";
        }
    }
}
