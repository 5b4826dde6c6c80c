/*
 * Read-only build settings: configuration, environment, debug flags, base URLs for backend, web
 * resources and each game, basic auth credentials and a reward feature switch.
 */
namespace ObriVex.Core
{
	public interface IConfigurationService
	{
		AppBuildConfig BuildConfig { get; }
		AppBuildEnvironment BuildEnvironment { get; }

		/// <summary>
		/// Flags adding debug detail to exception alerts and tracing backend HTTP requests.
		/// </summary>
		bool UseDebugMessagesInExceptionAlerts { get; }
		bool TraceBackendServiceHttpRequests { get; }

		string BaseURL { get; }

		string WebResourcesBaseURL { get; }

		string CampainGameBaseURL { get; }
        string BigMacRocksGameBaseURL { get; }
        string ContestGameUrlBaseUrl { get; }
        string AdventGameUrlBaseUrl { get; }
        string EasterGameUrlBaseUrl { get; }
        string SchirmeSpannenGameUrlBaseUrl { get; }

		string BasicAuthCredentials { get; }

		bool EnablePlaystationRewardHandling { get; }
	}
}
