// Stand-in for Android.Content of Mono.Android: contexts, intents, broadcasts and shared preferences on a plain .NET device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        ClearTask = 0x8000
    }

    public enum IntentFilterPriority
    {
        LowPriority = -1000,
        HighPriority = 1000
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string ConnectivityService = "connectivity";
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";

        LayoutInflater _inflater;

        public virtual Context ApplicationContext => Application.Context;

        public virtual AssetManager Assets => AssetManager.Shared;

        public virtual Resources Resources => Resources.Shared;

        public virtual Resources.Theme Theme => Resources.Shared.NewTheme();

        public virtual string PackageName => AndroidManifest.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Shared;

        public virtual ApplicationInfo ApplicationInfo => AndroidManifest.ApplicationInfo;

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            // Only these five names are known; any other service, such as the vibrator or
            // clipboard, gives null here although Android provides it.
            switch (name)
            {
                case LayoutInflaterService:
                    return _inflater ??= new LayoutInflater(this);
                case NotificationService:
                    return NotificationManager.Shared;
                case ConnectivityService:
                    return Net.ConnectivityManager.Shared;
                case AlarmService:
                    return AlarmManager.Shared;
                case InputMethodService:
                    return Views.InputMethods.InputMethodManager.Shared;
                default:
                    return null;
            }
        }

        public virtual void StartActivity(Intent intent) => AndroidDevice.StartActivity(this, intent, -1);

        /// <summary>
        /// Each call creates a new service and runs OnCreate and OnStartCommand at once on the
        /// calling thread with start id 1; Android reuses a running service, calls OnCreate only
        /// once and delivers the start later on the main thread.
        /// </summary>
        public virtual ComponentName StartService(Intent intent)
        {
            var service = (Service)Activator.CreateInstance(intent.ComponentType);
            service.OnCreate();
            service.OnStartCommand(intent, StartCommandFlags.None, 1);
            return new ComponentName(PackageName, intent.ComponentType.FullName);
        }

        public virtual void SendBroadcast(Intent intent) => AndroidDevice.SendBroadcast(this, intent);

        /// <summary>
        /// Always returns null, while Android returns the current sticky broadcast matching the
        /// filter, if there is one.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            AndroidDevice.Receivers.Add((receiver, filter));
            return null;
        }

        /// <summary>
        /// A receiver that is not registered is ignored here, unlike Android, which throws
        /// IllegalArgumentException.
        /// </summary>
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => AndroidDevice.Receivers.RemoveAll(r => r.Receiver == receiver);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(IntPtr handle, JniHandleOwnership transfer)
        {
        }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryAppEmail = "android.intent.category.APP_EMAIL";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        Bundle _extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            ComponentType = type;
            Component = new ComponentName(packageContext?.PackageName, type.FullName);
        }

        public string Action { get; set; }

        public Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public ComponentName Component { get; private set; }

        public System.Type ComponentType { get; private set; }

        public ICollection<string> Categories { get; } = new List<string>();

        public Bundle Extras => _extras;

        Bundle Bag => _extras ??= new Bundle();

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtras(Bundle extras)
        {
            foreach (var key in extras.KeySet())
            {
                Bag.Values[key] = extras.Values[key];
            }
            return this;
        }

        Intent Put(string name, object value)
        {
            Bag.Values[name] = value;
            return this;
        }

        public bool HasExtra(string name) => _extras?.ContainsKey(name) == true;

        public string GetStringExtra(string name) => _extras?.GetString(name);

        public string[] GetStringArrayExtra(string name) => _extras?.Values.GetValueOrDefault(name) as string[];

        public int GetIntExtra(string name, int defaultValue) => _extras?.Values.GetValueOrDefault(name) is int i ? i : defaultValue;

        public bool GetBooleanExtra(string name, bool defaultValue) => _extras?.Values.GetValueOrDefault(name) is bool b ? b : defaultValue;

        public IParcelable GetParcelableExtra(string name) => _extras?.GetParcelable(name);

        // The activity that would handle the intent: the app's own, or the device's browser, mail or dialer app.
        public ComponentName ResolveActivity(PackageManager pm)
        {
            // The PackageManager argument is not used in this stub.
            var type = ComponentType ?? AndroidDevice.FindActivityFor(this);
            if (type != null) return new ComponentName(AndroidManifest.PackageName, type.FullName);
            var scheme = Data?.Scheme;
            return Action == ActionView && (scheme == "http" || scheme == "https" || scheme == "mailto" || scheme == "tel")
                ? new ComponentName("android.host.apps", scheme)
                : null;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Put(ExtraIntent, target);
            chooser.Put(ExtraTitle, title);
            return chooser;
        }

        public static Intent MakeMainSelectorActivity(string selectorAction, string selectorCategory)
        {
            var intent = new Intent(ActionMain);
            intent.AddCategory(CategoryLauncher);
            intent.Selector = new Intent(selectorAction).AddCategory(selectorCategory);
            return intent;
        }

        public Intent Selector { get; private set; }

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (Categories.Count > 0) parts.Add("cat=" + string.Join(",", Categories));
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (ComponentType != null) parts.Add("cmp=" + ComponentType.Name);
            if (Selector != null) parts.Add("sel={" + Selector + "}");
            if (_extras != null) parts.Add("extras=" + _extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Actions.Add(action);
        }

        public IList<string> Actions { get; } = new List<string>();

        public void AddAction(string action) => Actions.Add(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;

        public bool Exported { get; set; }

        public string Name { get; set; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();

        void Dismiss();
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }

        bool Contains(string key);

        ISharedPreferencesEditor Edit();

        bool GetBoolean(string key, bool defValue);

        float GetFloat(string key, float defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        void Apply();

        ISharedPreferencesEditor Clear();

        bool Commit();

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutFloat(string key, float value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Remove(string key);
    }

    // Preferences are kept in memory per name for the life of the process.
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> _byName = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static SharedPreferences Get(string name)
        {
            lock (_byName)
            {
                if (!_byName.TryGetValue(name ?? "", out var prefs))
                {
                    _byName[name ?? ""] = prefs = new SharedPreferences();
                }
                return prefs;
            }
        }

        public IDictionary<string, object> All
        {
            get
            {
                lock (_values)
                {
                    return new Dictionary<string, object>(_values);
                }
            }
        }

        public bool Contains(string key)
        {
            lock (_values)
            {
                return _values.ContainsKey(key);
            }
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        T Read<T>(string key, T defValue)
        {
            lock (_values)
            {
                // A stored value of another type gives defValue here, unlike Android, which throws
                // ClassCastException.
                return _values.TryGetValue(key, out var value) && value is T typed ? typed : defValue;
            }
        }

        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);

        public float GetFloat(string key, float defValue) => Read(key, defValue);

        public int GetInt(string key, int defValue) => Read(key, defValue);

        public long GetLong(string key, long defValue) => Read(key, defValue);

        public string GetString(string key, string defValue) => Read(key, defValue);

        // Changes are kept apart until Commit or Apply, as on the device.
        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences _prefs;
            readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            readonly object _removed = new object();
            bool _clear;

            public Editor(SharedPreferences prefs)
            {
                _prefs = prefs;
            }

            ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value ?? _removed;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            public bool Commit()
            {
                lock (_prefs._values)
                {
                    if (_clear)
                    {
                        _prefs._values.Clear();
                    }
                    foreach (var change in _changes)
                    {
                        if (change.Value == _removed)
                        {
                            _prefs._values.Remove(change.Key);
                        }
                        else
                        {
                            _prefs._values[change.Key] = change.Value;
                        }
                    }
                }
                _changes.Clear();
                _clear = false;
                return true;
            }

            public void Apply() => Commit();
        }
    }
}
