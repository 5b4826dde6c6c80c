using System;
using System.Text;

namespace ObriVex.Core
{
	/// <summary>
	/// Settings per build environment. The environment variable OBRIVEX_BASE_URL, when set,
	/// replaces the hosts: the backend is served at that address, web pages below "web/" and
	/// games below "games/".
	/// </summary>
	public abstract class AbstractConfigurationService : IConfigurationService
	{
		public const string BaseUrlVariable = "OBRIVEX_BASE_URL";

		/// <summary>
		/// Client credentials of the app for the login and refresh calls, sent as HTTP basic.
		/// </summary>
		private const string ClientId = "obrivex-app";
		private const string ClientSecret = "obrivex-client-secret";

		public virtual AppBuildConfig BuildConfig
		{
			get { return AppBuildConfig.Release; }
		}

		public virtual AppBuildEnvironment BuildEnvironment
		{
			get { return AppBuildEnvironment.Production; }
		}

		public bool UseDebugMessagesInExceptionAlerts
		{
			get { return BuildConfig == AppBuildConfig.Develop; }
		}

		public bool TraceBackendServiceHttpRequests
		{
			get { return BuildConfig == AppBuildConfig.Develop; }
		}

		#region Hosts

		/// <summary>
		/// The variable's value with a trailing slash, or null when it is not set.
		/// </summary>
		private static string OverriddenBaseUrl
		{
			get
			{
				string value = Environment.GetEnvironmentVariable(BaseUrlVariable);
				if (string.IsNullOrWhiteSpace(value))
				{
					return null;
				}
				value = value.Trim();
				return value.EndsWith("/") ? value : value + "/";
			}
		}

		private string EnvironmentHost
		{
			get
			{
				switch (BuildEnvironment)
				{
					case AppBuildEnvironment.Staging:
						return DeepLinkConstants.HostStage;
					case AppBuildEnvironment.Test:
						return DeepLinkConstants.HostTest;
					default:
						return DeepLinkConstants.HostProduction;
				}
			}
		}

		/// <summary>
		/// Root of the web pages and games.
		/// </summary>
		private string WebRoot
		{
			get { return OverriddenBaseUrl ?? "https://" + EnvironmentHost + "/"; }
		}

		public string BaseURL
		{
			get { return OverriddenBaseUrl ?? "https://api." + EnvironmentHost + "/"; }
		}

		public string WebResourcesBaseURL
		{
			get { return WebRoot + "web/"; }
		}

		private string GameBaseUrl(string game)
		{
			return WebRoot + "games/" + game;
		}

		#endregion

		public string CampainGameBaseURL => GameBaseUrl("campain");
		public string BigMacRocksGameBaseURL => GameBaseUrl("bigmac-rocks");
		public string ContestGameUrlBaseUrl => GameBaseUrl("contest");
		public string AdventGameUrlBaseUrl => GameBaseUrl("advent");
		public string EasterGameUrlBaseUrl => GameBaseUrl("easter");
		public string SchirmeSpannenGameUrlBaseUrl => GameBaseUrl("schirmespannen");

		/// <summary>
		/// Already encoded, as BasicAuthToken sends it unchanged: base64 of "id:secret".
		/// </summary>
		public string BasicAuthCredentials
		{
			get { return Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientId + ":" + ClientSecret)); }
		}

		public bool EnablePlaystationRewardHandling
		{
			get { return true; }
		}
	}
}
