/*
 * User-level flags: notification settings, which screens and promotions were shown, migration and
 * sync markers, and per-week played flags for campaigns.
 */
using System;

namespace ObriVex.Core
{
	public interface IUserPreferencesService
	{
		bool NotificationsEnabled { get; set; }
		bool PushNotificationsPopupShown { get; set; }
		bool HasShownWelcomeScreen { get; set; }
		bool DidShowAdventCalendarView { get; set; }
		bool DidShowEasterPromotionView { get; set; }
		bool DidShowSummerGamePromotionView { get; set; }
		/// <summary>
		/// Read-only, unlike the other flags here; callers cannot set it.
		/// </summary>
		bool ShouldRemovePromotionScreen { get; }
		bool DidResetKeychain { get; set; }
		bool DidShowSuperSummerView { get; set; }
		/// <summary>
		/// A version string, not a flag.
		/// </summary>
		string MigratedPushSettingsVersion { get; set; }
		bool HasSyncPushAfterLogin { get; set; }
		/// <summary>
		/// A DateTime holding when that notification was last shown.
		/// </summary>
		DateTime BigMacRockNotificationLastShownTime { get; set; }
		bool DidShowMcCafeView { get; set; }
		bool HasShownForceUpdateScreen { get; set; }
		/// <summary>
		/// Three old and six current campaign week flags follow.
		/// </summary>
		bool HasPlayedInTheOldFirstCampainWeek { get; set; }
		bool HasPlayedInTheOldSecondCampainWeek { get; set; }
		bool HasPlayedInTheOldThirdCampainWeek { get; set; }
		bool HasPlayedInTheFirstCampainWeek { get; set; }
		bool HasPlayedInTheSecondCampainWeek { get; set; }
		bool HasPlayedInTheThirdCampainWeek { get; set; }
		bool HasPlayedInTheFourthCampainWeek { get; set; }
		bool HasPlayedInTheFifthCampainWeek { get; set; }
		bool HasPlayedInTheSixthCampainWeek { get; set; }
		bool DidShowSchirmespannen { get; set; }
		bool DidShowSchirmespannenPrerelease { get; set; }
        bool DidShowNewGlobalAppOverlay { get; set; }
	}
}
