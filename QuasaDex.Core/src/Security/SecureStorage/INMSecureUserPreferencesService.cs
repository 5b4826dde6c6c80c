namespace QuasaDex.Security.Core.SecureStorage
{
    /// <summary>
    /// Values kept across launches in the platform's protected storage (tokens, card data).
    /// </summary>
    public interface INMSecureUserPreferencesService
    {
        string GetString(string key);

        void PutString(string key, string value);

        int GetInt(string key, int defaultValue);

        void PutInt(string key, int value);

        void Remove(string key);
    }
}
