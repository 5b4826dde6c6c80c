namespace ObriVex.Core
{
	/// <summary>
	/// Shared constants for deep link schemes, push notification payload keys, accepted hosts and
	/// path patterns.
	/// </summary>
	public abstract class DeepLinkConstants
	{
        /// <summary>
        /// Defines the URL scheme of the application deep links, which is used to detect
        /// links that are targeted to this concrete application and application version.
        /// </summary>
        public const string UrlScheme = "https";

        /// <summary>
        /// Defines the URL scheme that's used by Appsflyer OneLink.
        /// </summary>
        public const string OneLinkUrlScheme = "loyaltyapp";

		#region Push notification keys

		/// <summary>
		/// Defines the name of the key for a deeplink inside the push notification
		/// payload.
		/// </summary>
		public const string PushNotificationDeeplinkKey = "deeplink";

		/// <summary>
		/// Defines the name of the key for an attribution id key inside the push notification
		/// payload.
		/// </summary>
		public const string PushNotificationAidKey = "aid";

		/// <summary>
		/// Defines the name of the key for a hash key inside the push notification payload.
		/// </summary>
		public const string PushNotificationHashKey = "hash";

		#endregion

        #region Hosts

		/// <summary>
		/// Only links whose host equals one of these values, ignoring case, are handed to an
		/// executor; any other host opens the default start screen.
		/// </summary>
		public const string HostProduction = "prod.loyalty.example";
		public const string HostStage = "stage.loyalty.example";
		public const string HostTest = "test.loyalty.example";
        public const string HostNM = "apps.vendor.example";

        #endregion

		#region Deep Link definitions

        /// <summary>
        /// Defines the root path. In case of iOS, we need to explicitly add a trailing
        /// slash, since iOS cannot handle empty paths.
        /// </summary>
		public const string RootPathPattern = "/";

		/// <summary>
		/// Defines the url path pattern for password reset.
		/// </summary>
		public const string PasswordResetPathPattern = "/password/([^/]+)";

		/// <summary>
		/// Defines the url pattern for email verification.
		/// </summary>
		public const string EmailVerificationPath = "/confirm/([^/]+)";

        /// <summary>
        /// Defines the url pattern for coupons deeplink.
        /// </summary>
        public const string CouponsPathPattern = "/coupons";

        /// <summary>
        /// Defines the url pattern for rewards deeplink.
        /// </summary>
        public const string RewardsPathPattern = "/rewards";

        /// <summary>
        /// Defines the url pattern for loyaltypoints deeplink.
        /// </summary>
		public const string LoyaltyPointsPathPattern = "/loyaltypoints";

        /// <summary>
        /// Defines the url pattern for backend unavailable deeplink.
        /// </summary>
        public const string BackendUnavailablePathPattern = "/backendunavailable";

		/// <summary>
		/// Defines the url path pattern for password reset. In case of android this is a list of
		/// regular expressions.
		/// </summary>
		public const string PasswordResetPathPatternAndroid = "/password/.*";

		/// <summary>
		/// Defines the url pattern for email verification. In case of android this is a list of
		/// regular expressions.
		/// </summary>
		public const string EmailVerificationPathPatternAndroid = "/confirm/.*";

        /// <summary>
        /// Defines the url pattern for coupons deeplink. In case of android this is a list of
        /// regular expressions.
        /// </summary>
        public const string CouponsPathPatternAndroid = "/coupons";

        /// <summary>
        /// Defines the url pattern for rewards deeplink. In case of android this is a list of
        /// regular expressions.
        /// </summary>
        public const string RewardsPathPatternAndroid = "/rewards";

        /// <summary>
        /// Defines the url pattern for loyaltypoints deeplink. In case of android this is a list of
        /// regular expressions.
        /// </summary>
        public const string LoyaltyPointsPathPatternAndroid = "/loyaltypoints";

        /// <summary>
        /// Defines the url pattern for backend unavailable deeplink. In case of android this is a list of
        /// regular expressions.
        /// </summary>
        public const string BackendUnavailablePathPatternAndroid = "/backendunavailable";

		#endregion

        /// <summary>
        /// Defines the deeplinks to be opened
        /// </summary>
        public enum DeeplinkTarget
		{
            /// <summary>
            /// None, value 0, is the default of an uninitialised field of this type.
            /// </summary>
            None = 0, Coupons = 1, Rewards = 2, LoyalityPoints = 3
		}
	}
}
