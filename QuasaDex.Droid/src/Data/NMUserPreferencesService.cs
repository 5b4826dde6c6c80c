/*
 * Android user preferences stored in one named SharedPreferences file.
 */
using Android.Content;
using MvvmCross.Platform.Droid;
using QuasaDex.Data.Core.UserPreferences;

namespace QuasaDex.Data.Droid.UserPreferences
{
    /// <summary>
    /// The values live in the app's private SharedPreferences; every change is applied at once.
    /// </summary>
    public class NMUserPreferencesService : INMUserPreferencesService
    {
        private const string PreferencesName = "QuasaDex.Data.UserPreferences";

        private readonly ISharedPreferences _preferences;

        public NMUserPreferencesService(IMvxAndroidGlobals androidGlobals)
        {
            // Opened through the application context, so the service does not depend on any
            // activity's lifetime.
            _preferences = androidGlobals.ApplicationContext.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public string GetString(string key)
        {
            // A missing key gives null.
            return _preferences.GetString(key, null);
        }

        public void PutString(string key, string value)
        {
            // A null value removes the key, as SharedPreferences does.
            _preferences.Edit().PutString(key, value).Apply();
        }

        /// <summary>
        /// Missing keys read as false.
        /// </summary>
        public bool GetBool(string key)
        {
            return GetBool(key, false);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            return _preferences.GetBoolean(key, defaultValue);
        }

        public void PutBool(string key, bool value)
        {
            // Apply updates the in-memory values at once and writes to disk in the background.
            _preferences.Edit().PutBoolean(key, value).Apply();
        }
    }
}
