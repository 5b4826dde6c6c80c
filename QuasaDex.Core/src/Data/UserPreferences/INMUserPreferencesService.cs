namespace QuasaDex.Data.Core.UserPreferences
{
    /// <summary>
    /// Values kept across launches. GetString gives null for a missing key; PutString accepts null.
    /// </summary>
    public interface INMUserPreferencesService
    {
        string GetString(string key);

        void PutString(string key, string value);

        bool GetBool(string key);

        bool GetBool(string key, bool defaultValue);

        void PutBool(string key, bool value);
    }
}
