/*
 * Supplies backend endpoint URIs and web page links. Backend calls come as Uri-returning methods,
 * some taking tokens, ids or hashes to embed; static pages such as imprint, terms, privacy policy
 * and FAQ come as plain string properties. Game URLs each take a token, and top-reward URLs cover
 * redemption, checkout and product counts. GetBasicAuthCredentials is the one member returning a
 * Token instead of a link.
 */
using System;

namespace ObriVex.Core
{
	public interface IBackendUrlService
	{
		/// <summary>
		/// Returns credentials as a Token, the same type IBackendService verbs take as their token
		/// argument.
		/// </summary>
		Token GetBasicAuthCredentials();

		/// <summary>
		/// The login and refresh URLs carry only the grant type; the credentials go in the
		/// request body.
		/// </summary>
		Uri GetLoginUrl();

		Uri GetRefreshTokenUrl();

		Uri GetLoginNotifyUrl(string applicationId);

		Uri GetRegistrationUrl();

		Uri GetEmailExistsUrl (string email);

		/// <summary>
		/// Needs both the confirmation token and the application id.
		/// </summary>
		Uri GetEmailConfirmUri (string token, string applicationId);

		Uri GetPasswordResetUrl();

		Uri GetPasswordResetConfirmUrl(string token);

		Uri GetCustomerDataUrl();

		Uri GetVersionInfoUrl();

		Uri GetCurrentAppVersionUrl();

		Uri SendCurrentAppVersionUrl();

		Uri GetBasicCustomerInfoUpdateUrl();

		Uri GetUpdateCustomerNameUrl();

		Uri GetUpdateCustomerAddressUrl();

		Uri GetChangePasswordUrl();

		Uri GetUpdateEmailUrl();

		Uri GetUpdateOptInsUrl();

		Uri GetDeleteCustomerUrl();

		Uri PutPushNotificationTokenUrl();

		/// <summary>
		/// Builds a confirmation URL from the aid and hash values as given.
		/// </summary>
		Uri ConfirmNotificationUrl (string aid, string hash);

		Uri GetLoyalityCardUrl();

		Uri GetLoyalityCardActivityUrl();

		Uri GetPromotionImageUrl();

		/// <summary>
		/// Web page links are plain strings, unlike the Uri-returning endpoint methods above.
		/// </summary>
		string ImprintUrl {
			get;
		}

		string TermsOfUseUrl {
			get;
		}

		string PrivacyPolicyUrl {
			get;
		}

		string PrivacyPolicyUrlRegistrationOnly {
			get;
		}

		string FaqUrl {
			get;
		}

		string FaqMyAccountUrl {
			get;
		}

        string FaqProblemsWithRegistrationUrl {
			get;
		}

        string FaqProblemsWithLoginUrl {
			get;
		}

		/// <summary>
		/// Each game URL method takes a token string as input.
		/// </summary>
		Uri GetCampainGameUrl(string token);

		Uri GetBigMacRocksGameUrl (string token);

		Uri GetContestGameUrl (string token);

		Uri GetAdventGameUrl (string token);

		Uri GetEasterGameUrl (string token);

		Uri GetSchirmeSpannenGameUrl (string token);

		string ContestUrl {
			get;
		}

		string PointsOverviewUrl {
			get;
		}

        string BurgerPointsUrl {
            get;
        }

        string NewsDealUrl {
            get;
        }

        string NewsDealGrillAndChillUrl {
            get;
        }

        string NewsYourNewBonusBookUrl {
            get;
        }

        string NewsSuperCombiUrl {
            get;
        }

        string NewsHungryUrl {
            get;
        }

        string NewsMcDealUrl {
			get;
		}

        string NewsMcFirstUrl {
			get;
		}

        string NewsFiftyYearsOfBicMacUrl {
            get;
        }

        /// <summary>
        /// Only redemption takes a reward name; checkout and product count take no argument.
        /// </summary>
        Uri GetTopRewardRedeemUrl (string rewardName);
        Uri GetTopRewardCheckoutUrl ();
        Uri GetTopRewardProductCount ();
	}
}
