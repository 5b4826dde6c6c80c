/*
 * Stores string and integer values by key in an app-private SharedPreferences file named by
 * PreferencesName, which the constructor opens once.
 */
using Android.Content;
using MvvmCross.Platform.Droid;
using QuasaDex.Security.Core.SecureStorage;

namespace QuasaDex.Security.Droid.SecureStorage
{
    /// <summary>
    /// Keeps the values in SharedPreferences of their own, private to the app and apart from the
    /// user preferences.
    /// </summary>
    public class NMSecureUserPreferencesService : INMSecureUserPreferencesService
    {
        private const string PreferencesName = "QuasaDex.Security.SecureUserPreferences";

        private readonly ISharedPreferences _preferences;

        public NMSecureUserPreferencesService(IMvxAndroidGlobals androidGlobals)
        {
            _preferences = androidGlobals.ApplicationContext.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public string GetString(string key)
        {
            // A missing key returns null.
            return _preferences.GetString(key, null);
        }

        public void PutString(string key, string value)
        {
            // Apply updates memory at once and writes to disk in the background, so a following
            // Get sees the value, but no write result is reported.
            _preferences.Edit().PutString(key, value).Apply();
        }

        public int GetInt(string key, int defaultValue)
        {
            // defaultValue is returned only when the key is absent.
            return _preferences.GetInt(key, defaultValue);
        }

        public void PutInt(string key, int value)
        {
            _preferences.Edit().PutInt(key, value).Apply();
        }

        public void Remove(string key)
        {
            _preferences.Edit().Remove(key).Apply();
        }
    }
}
