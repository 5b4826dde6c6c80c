/*
 * Keeps the OAuth token in memory and mirrors it into the injected preferences service under five
 * keys, so a session outlasts the process. Reads load lazily from storage on first need. Save and
 * the Credentials setter overwrite the cached token and write every field back, and ClearSession
 * removes the keys and the cache together. All three storage methods lock the same object.
 */
using System;
using QuasaDex.Security.Core.SecureStorage;

namespace ObriVex.Core
{
    /// <summary>
    /// Data service to persist user session info
    /// </summary>
    public class SessionDataService : ISessionDataService
    {
        /// <summary>
        /// These are the preference keys, so renaming one leaves the values already stored under
        /// the old key unread.
        /// </summary>
        const string AccessToken = "Session.AccessToken";
        const string RefreshToken = "Session.RefreshToken";
        const string ExpiresIn = "Session.ExpiresIn";
        const string Scope = "Session.Scope";
        const string UpdatedOn = "Session.UpdatedOn";
        readonly INMSecureUserPreferencesService _secureUserPreferencesService;

        OAuthToken _credentials;
        object _storageLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionDataService"/> class.
        /// </summary>
        /// <param name="secureUserPreferencesService">Platform-specific user preferences service</param>
        public SessionDataService(INMSecureUserPreferencesService secureUserPreferencesService)
        {
            _secureUserPreferencesService = secureUserPreferencesService;
        }

        /// <summary>
        /// Returns the current user credentials
        /// </summary>
        /// <value>The credentials</value>
        public OAuthToken Credentials
        {
            get
            {
                // A cached token is returned without touching storage. With nothing valid stored,
                // the cache stays null, so every read retries the load.
                if (_credentials != null)
                {
                    return _credentials;
                }

                LoadCredentials();
                return _credentials;
            }
            set
            {
                // The value is assigned before writing, because UpdateCredentials reads the fields
                // from _credentials; a null value would throw there, so clearing goes through
                // ClearSession.
                _credentials = value;
                UpdateCredentials();
            }
        }

        /// <summary>
        /// Gets the credentials.
        /// </summary>
        /// <returns>The credentials.</returns>
        public OAuthToken GetCredentials()
        {
            // Same lazy load as the Credentials getter.
            if (_credentials == null)
            {
                LoadCredentials();
            }
            return _credentials;
        }

        /// <summary>
        /// Saves the specified credentials.
        /// </summary>
        /// <param name="credentials">Credentials.</param>
        public void Save(OAuthToken credentials)
        {
            _credentials = credentials;
            UpdateCredentials();
        }

        void LoadCredentials()
        {
            lock (_storageLock)
            {
                var newCreds = new OAuthToken();
                newCreds.AccessToken = _secureUserPreferencesService.GetString(AccessToken);
                newCreds.RefreshToken = _secureUserPreferencesService.GetString(RefreshToken);
                // A missing expiry reads as 0.
                newCreds.ExpiresIn = _secureUserPreferencesService.GetInt(ExpiresIn, 0);
                newCreds.Scope = _secureUserPreferencesService.GetString(Scope);
                var updatedOnStr = _secureUserPreferencesService.GetString(UpdatedOn);
                DateTime updatedOn;
                // The stored value ends in the UTC designator Z, so TryParse yields local time,
                // which ToDateTimeInUtc turns back into UTC. If parsing fails, updatedOn stays
                // DateTime.MinValue.
                DateTime.TryParse(updatedOnStr, out updatedOn);
                newCreds.UpdatedOn = updatedOn.ToDateTimeInUtc();

                // A token without an access token counts as no session. It leaves _credentials
                // null, so callers that check for null, such as SessionProcessService.IsLoggedIn,
                // see no session.
                if (!string.IsNullOrEmpty(newCreds.AccessToken))
                {
                    _credentials = newCreds;
                }
            }
        }

        void UpdateCredentials()
        {
            lock(_storageLock)
            {
                _secureUserPreferencesService.PutString(AccessToken, _credentials.AccessToken);
                _secureUserPreferencesService.PutString(RefreshToken, _credentials.RefreshToken);
                _secureUserPreferencesService.PutInt(ExpiresIn, _credentials.ExpiresIn);
                _secureUserPreferencesService.PutString(Scope, _credentials.Scope);
                // The date is written as an ISO 8601 UTC string in the invariant culture, the form
                // that LoadCredentials parses back.
                _secureUserPreferencesService.PutString(UpdatedOn, _credentials.UpdatedOn.ToIso8601StringInUtc());
            }
        }

        /// <summary>
        /// Clears the user session
        /// </summary>
        public void ClearSession()
        {
            lock (_storageLock)
            {
                _secureUserPreferencesService.Remove(AccessToken);
                _secureUserPreferencesService.Remove(RefreshToken);
                _secureUserPreferencesService.Remove(ExpiresIn);
                _secureUserPreferencesService.Remove(Scope);
                _secureUserPreferencesService.Remove(UpdatedOn);
                // Once the cache is null, the next read reloads from the now-empty keys and
                // returns null.
                _credentials = null;
            }
        }
    }
}
