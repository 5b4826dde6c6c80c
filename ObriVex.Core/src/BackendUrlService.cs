/*
 * Builds backend, game and web-page addresses from base URLs read from the configuration on every
 * call, so later changes to the configuration apply to later calls. Api joins a path to BaseURL
 * and parses it into a Uri. Web joins a path to WebResourcesBaseURL and returns a plain string.
 * Game adds an escaped token query to a per-game base URL. Every caller-supplied value passes
 * through Escape before it is concatenated.
 */
using System;

namespace ObriVex.Core
{
	/// <summary>
	/// Backend calls are paths below IConfigurationService.BaseURL, web pages paths below
	/// WebResourcesBaseURL; every argument is URL-encoded.
	/// </summary>
	public class BackendUrlService : IBackendUrlService
	{
		private readonly IConfigurationService _configurationService;

		public BackendUrlService(IConfigurationService configurationService)
		{
			_configurationService = configurationService;
		}

		#region Helpers

		private static string Escape(string value)
		{
			return Uri.EscapeDataString(value ?? "");
		}

		private static string WithSlash(string baseUrl)
		{
			return baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
		}

		private Uri Api(string path)
		{
			// A base that does not form an absolute URI makes the Uri constructor throw
			// UriFormatException here.
			return new Uri(WithSlash(_configurationService.BaseURL) + path);
		}

		/// <summary>
		/// Unlike Api, nothing is parsed, so a malformed base is not detected here.
		/// </summary>
		private string Web(string path)
		{
			return WithSlash(_configurationService.WebResourcesBaseURL) + path;
		}

		private static Uri Game(string baseUrl, string token)
		{
			return new Uri(baseUrl + "?token=" + Escape(token));
		}

		#endregion

		#region Backend

		public Token GetBasicAuthCredentials()
		{
			// Returns a Token rather than a Uri, built from the configured credentials with no
			// escaping.
			return new BasicAuthToken(_configurationService.BasicAuthCredentials);
		}

		public Uri GetLoginUrl()
		{
			return Api("oauth/token?grant_type=password");
		}

		public Uri GetRefreshTokenUrl()
		{
			return Api("oauth/token?grant_type=refresh_token");
		}

		public Uri GetLoginNotifyUrl(string applicationId)
		{
			return Api("customers/me/logins/" + Escape(applicationId));
		}

		public Uri GetRegistrationUrl()
		{
			return Api("customers");
		}

		public Uri GetEmailExistsUrl(string email)
		{
			return Api("customers/exists?email=" + Escape(email));
		}

		public Uri GetEmailConfirmUri(string token, string applicationId)
		{
			// Both values are escaped separately, so a token "t/1" stays one segment:
			// "customers/confirmations/t%2F1?applicationId=x".
			return Api("customers/confirmations/" + Escape(token) + "?applicationId=" + Escape(applicationId));
		}

		public Uri GetPasswordResetUrl()
		{
			return Api("password-resets");
		}

		public Uri GetPasswordResetConfirmUrl(string token)
		{
			return Api("password-resets/" + Escape(token));
		}

		public Uri GetCustomerDataUrl()
		{
			return Api("customers/me");
		}

		public Uri GetVersionInfoUrl()
		{
			return Api("customers/me/version");
		}

		public Uri GetCurrentAppVersionUrl()
		{
			return Api("app/version");
		}

		/// <summary>
		/// Only builds the address; no request is made here.
		/// </summary>
		public Uri SendCurrentAppVersionUrl()
		{
			return Api("customers/me/app-version");
		}

		public Uri GetBasicCustomerInfoUpdateUrl()
		{
			return Api("customers/basic-info");
		}

		public Uri GetUpdateCustomerNameUrl()
		{
			return Api("customers/me/name");
		}

		public Uri GetUpdateCustomerAddressUrl()
		{
			return Api("customers/me/address");
		}

		public Uri GetChangePasswordUrl()
		{
			return Api("customers/me/password");
		}

		public Uri GetUpdateEmailUrl()
		{
			return Api("customers/me/email");
		}

		public Uri GetUpdateOptInsUrl()
		{
			return Api("customers/me/optins");
		}

		public Uri GetDeleteCustomerUrl()
		{
			return Api("customers/me/deletion");
		}

		public Uri PutPushNotificationTokenUrl()
		{
			return Api("customers/me/push-token");
		}

		public Uri ConfirmNotificationUrl(string aid, string hash)
		{
			// aid fills a path segment and hash fills a query value, each escaped on its own.
			return Api("notifications/" + Escape(aid) + "/confirmation?hash=" + Escape(hash));
		}

		public Uri GetLoyalityCardUrl()
		{
			return Api("customers/me/cards");
		}

		public Uri GetLoyalityCardActivityUrl()
		{
			return Api("customers/me/cards/activity");
		}

		public Uri GetPromotionImageUrl()
		{
			return Api("promotions/image");
		}

		public Uri GetTopRewardRedeemUrl(string rewardName)
		{
			// The reward name is escaped as a single path segment, so a slash in it cannot add a
			// level to the path.
			return Api("top-rewards/" + Escape(rewardName) + "/redemptions");
		}

		public Uri GetTopRewardCheckoutUrl()
		{
			return Api("top-rewards/checkout");
		}

		public Uri GetTopRewardProductCount()
		{
			return Api("top-rewards/count");
		}

		#endregion

		#region Games

		public Uri GetCampainGameUrl(string token)
		{
			// Each game getter reads its own configured base and shares Game for the token query.
			return Game(_configurationService.CampainGameBaseURL, token);
		}

		public Uri GetBigMacRocksGameUrl(string token)
		{
			return Game(_configurationService.BigMacRocksGameBaseURL, token);
		}

		public Uri GetContestGameUrl(string token)
		{
			return Game(_configurationService.ContestGameUrlBaseUrl, token);
		}

		public Uri GetAdventGameUrl(string token)
		{
			return Game(_configurationService.AdventGameUrlBaseUrl, token);
		}

		public Uri GetEasterGameUrl(string token)
		{
			return Game(_configurationService.EasterGameUrlBaseUrl, token);
		}

		public Uri GetSchirmeSpannenGameUrl(string token)
		{
			return Game(_configurationService.SchirmeSpannenGameUrlBaseUrl, token);
		}

		#endregion

		#region Web pages

		public string ImprintUrl => Web("imprint");
		public string TermsOfUseUrl => Web("terms");
		public string PrivacyPolicyUrl => Web("privacy");
		public string PrivacyPolicyUrlRegistrationOnly => Web("privacy-registration");
		public string FaqUrl => Web("faq");
		public string FaqMyAccountUrl => Web("faq/account");
		public string FaqProblemsWithRegistrationUrl => Web("faq/registration");
		public string FaqProblemsWithLoginUrl => Web("faq/login");
		public string ContestUrl => Web("contest");
		public string PointsOverviewUrl => Web("points");
		public string BurgerPointsUrl => Web("burger-points");
		public string NewsDealUrl => Web("news/deal");
		public string NewsDealGrillAndChillUrl => Web("news/grill-and-chill");
		public string NewsYourNewBonusBookUrl => Web("news/bonus-book");
		public string NewsSuperCombiUrl => Web("news/super-combi");
		public string NewsHungryUrl => Web("news/hungry");
		public string NewsMcDealUrl => Web("news/mcdeal");
		public string NewsMcFirstUrl => Web("news/mcfirst");
		public string NewsFiftyYearsOfBicMacUrl => Web("news/50-years-bigmac");

		#endregion
	}
}
