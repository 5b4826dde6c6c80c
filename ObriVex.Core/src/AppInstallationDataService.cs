/*
 * Stores the app identifier in user preferences under a fixed key; the getter and setter read and
 * write the store directly, without caching.
 */
using System.Text;
using QuasaDex.Data.Core.UserPreferences;

namespace ObriVex.Core
{
	public class AppInstallationDataService : IAppInstallationDataService
	{
		/// <summary>
		/// Values stored under an earlier key are not found if this is changed.
		/// </summary>
		private const string AppIdentifierKey = "AppIdentifierKey";

		private INMUserPreferencesService _userPreferencesService;

		public AppInstallationDataService(INMUserPreferencesService userPreferencesService)
		{
			_userPreferencesService = userPreferencesService;
		}

		public string AppIdentifier
		{
			get
			{
				return _userPreferencesService.GetString(AppIdentifierKey);
			}
			set
			{
				_userPreferencesService.PutString(AppIdentifierKey, value);
			}
		}
	}
}
