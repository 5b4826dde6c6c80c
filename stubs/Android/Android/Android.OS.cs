// Stand-in for Android.OS of Mono.Android: bundles, build info and the process.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public bool ContainsKey(string key) => Values.ContainsKey(key);

        public ICollection<string> KeySet() => Values.Keys.ToList();

        public Java.Lang.Object Get(string key)
        {
            var value = Values.GetValueOrDefault(key);
            // Mono.Android would give Java.Lang.Integer, Boolean and so on. Here, any value that
            // is not a Java object comes back as a Java.Lang.String of its text, so PutInt("n", 5)
            // followed by Get("n") gives "5".
            return value as Java.Lang.Object ?? (value == null ? null : new Java.Lang.String(value.ToString()));
        }

        public void Remove(string key) => Values.Remove(key);

        public void PutString(string key, string value) => Values[key] = value;

        public void PutInt(string key, int value) => Values[key] = value;

        public void PutLong(string key, long value) => Values[key] = value;

        public void PutBoolean(string key, bool value) => Values[key] = value;

        public void PutParcelable(string key, IParcelable value) => Values[key] = value;

        public void PutStringArrayList(string key, IList<string> value) => Values[key] = value?.ToList();

        public string GetString(string key)
        {
            var value = Values.GetValueOrDefault(key);
            return value as string ?? (value as Java.Lang.ICharSequence)?.ToString();
        }

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => Values.GetValueOrDefault(key) is int value ? value : defaultValue;

        public long GetLong(string key) => Values.GetValueOrDefault(key) is long value ? value : 0;

        public bool GetBoolean(string key) => Values.GetValueOrDefault(key) is bool value && value;

        public IParcelable GetParcelable(string key) => Values.GetValueOrDefault(key) as IParcelable;

        public IList<string> GetStringArrayList(string key) => Values.GetValueOrDefault(key) as IList<string>;

        public override string ToString() => "Bundle[{" + string.Join(", ", Values.Select(v => v.Key + "=" + v.Value)) + "}]";
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        O = 26
    }

    public static class Build
    {
        public const string Manufacturer = "Generic";
        public const string Model = "Android Host";

        public static class VERSION
        {
            // The stand-in device reports Oreo, the level the notification code branches on.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;

            public const string Release = "8.0.0";
        }
    }

    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;

        public static void KillProcess(int pid)
        {
            // Any other pid is ignored here, unlike Android, which signals that process.
            if (pid == Environment.ProcessId)
            {
                Environment.Exit(0);
            }
        }
    }
}
