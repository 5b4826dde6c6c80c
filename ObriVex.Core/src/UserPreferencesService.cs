/*
 * Exposes the app's persisted flags as typed properties over the INMUserPreferencesService
 * key-value store. No value is cached: every get reads the store, and every set writes to it at
 * once. The key strings below, not the property names, identify what is stored, and several differ
 * from their property or constant names. Changing one makes the property read that key as if
 * nothing had been saved.
 */
using System;
using QuasaDex.Data.Core.UserPreferences;

namespace ObriVex.Core
{
	public class UserPreferencesService : IUserPreferencesService
	{
		/// <summary>
		/// Stored key strings: renaming a constant changes nothing stored, but editing a value
		/// orphans whatever was saved under the old one.
		/// </summary>
		private const string DidShowAdventCalendarViewKey = "DidShowAdventCalendarViewKey";
		private const string DidShowEasterPromotionViewKey = "DidShowEasterPromotionViewKey";
		private const string DidShowSummerGamePromotionViewKey = "DidShowSummerGamePromotionViewKey";
		private const string NotificationsEnabledKey = "NotificationsEnabledKey";
		private const string PushNotificationsPopupShownKey = "PushNotificationsPopupShownKey";
		/// <summary>
		/// Differs in style from the other keys; its value, not the constant's name, is the stored
		/// key.
		/// </summary>
		private const string HasShownWelcomeScreenKey = "HAS_SHOWN_WELCOME_SCREEN";
		private const string DidResetKeychainKey = "DidResetKeychain";
		private const string BigMacRockNotificationLastShownTimeKey =
			"BigMacRockNotificationLastShownTimeKey";

		/// <summary>
		/// The verbatim @ prefix changes nothing for these plain strings.
		/// </summary>
		private const string DidShowSuperSummerViewKey = @"DidShowSuperSummerViewKey";
		private const string DidShowMcCafeViewKey = @"DidShowMcCafeViewKey";
		/// <summary>
		/// Read and written by MigratedPushSettingsVersion; the key keeps this spelling.
		/// </summary>
		private const string MirgatedPushSettingsVersionKey = "MirgatedPushSettingsVersionKey";
		private const string HasPushSettingsSyncKey = "HasPushSettingsSyncKey";
		/// <summary>
		/// The stored value says ViewModelKey, although the constant says ScreenModel.
		/// </summary>
		private const string HasShownForceUpdateScreenModelKey = "HasShownForceUpdateViewModelKey";
		/// <summary>
		/// The Old campaign-week flags use keys separate from the unprefixed ones below, so setting
		/// one set never changes the other.
		/// </summary>
		private const string HasPlayedInTheOldFirstCampainWeekKey = "HasPlayedInTheOldFirstCampainWeekKey";

		private const string HasPlayedInTheOldSecondCampainWeekKey =
			"HasPlayedInTheOldSecondCampainWeekKey";

		private const string HasPlayedInTheOldThirdCampainWeekKey =
			"HasPlayedInTheOldThirdCampainWeekKey";

		private const string HasPlayedInTheFirstCampainWeekKey = "HasPlayedInTheFirstCampainWeekKey";
		private const string HasPlayedInTheSecondCampainWeekKey = "HasPlayedInTheSecondCampainWeekKey";
		private const string HasPlayedInTheThirdCampainWeekKey = "HasPlayedInTheThirdCampainWeekKey";
		/// <summary>
		/// HasPlayedInTheFourthCampainWeek reads and writes this key.
		/// </summary>
		private const string HasPlayedInTheForthCampainWeekKey = "HasPlayedInTheForthCampainWeekKey";
		private const string HasPlayedInTheFifthCampainWeekKey = "HasPlayedInTheFifthCampainWeekKey";
		private const string HasPlayedInTheSixthCampainWeekKey = "HasPlayedInTheSixthCampainWeekKey";
		private const string DidShowSchirmespannenKey = "DidShowSchirmespannenKey";
		private const string DidShowSchirmespannenPrereleaseKey = "DidShowSchirmespannenPrereleaseKey";
		private const string DidShowNewGlobalAppOverlayKey = "DidShowNewGlobalAppOverlayKey";

		/// <summary>
		/// The only state; every stored property delegates to it.
		/// </summary>
		private INMUserPreferencesService _userPreferencesService;

		public UserPreferencesService(INMUserPreferencesService userPreferencesService)
		{
			_userPreferencesService = userPreferencesService;
		}

		public bool HasShownWelcomeScreen
		{
			get { return _userPreferencesService.GetBool(HasShownWelcomeScreenKey); }
			set { _userPreferencesService.PutBool(HasShownWelcomeScreenKey, value); }
		}

		public bool NotificationsEnabled
		{
			get { return _userPreferencesService.GetBool(NotificationsEnabledKey, true); }
			set { _userPreferencesService.PutBool(NotificationsEnabledKey, value); }
		}

		public bool PushNotificationsPopupShown
		{
			get { return _userPreferencesService.GetBool(PushNotificationsPopupShownKey); }
			set { _userPreferencesService.PutBool(PushNotificationsPopupShownKey, value); }
		}

		public bool DidShowAdventCalendarView
		{
			get
			{
				return _userPreferencesService.GetBool(DidShowAdventCalendarViewKey);
			}
			set
			{
				_userPreferencesService.PutBool(DidShowAdventCalendarViewKey, value);
			}
		}

		public bool DidShowEasterPromotionView
		{
			get
			{
				return _userPreferencesService.GetBool(DidShowEasterPromotionViewKey);
			}
			set
			{
				_userPreferencesService.PutBool(DidShowEasterPromotionViewKey, value);
			}
		}

		public bool DidShowSummerGamePromotionView
		{
			get
			{
				return _userPreferencesService.GetBool(DidShowSummerGamePromotionViewKey);
			}
			set
			{
				_userPreferencesService.PutBool(DidShowSummerGamePromotionViewKey, value);
			}
		}

		/// <summary>
		/// Fixed at false: it reads no stored key and has no setter.
		/// </summary>
		public bool ShouldRemovePromotionScreen
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Stored under DidResetKeychain, without the Key suffix that most other keys carry.
		/// </summary>
		public bool DidResetKeychain
		{
			get { return _userPreferencesService.GetBool(DidResetKeychainKey); }
			set { _userPreferencesService.PutBool(DidResetKeychainKey, value); }
		}

		/// <summary>
		/// Stored as a string, unlike the boolean flags.
		/// </summary>
		public string MigratedPushSettingsVersion
		{
			get
			{
				return _userPreferencesService.GetString(MirgatedPushSettingsVersionKey);
			}
			set
			{
				_userPreferencesService.PutString(MirgatedPushSettingsVersionKey, value);
			}
		}

		public bool DidShowSuperSummerView
		{
			get { return _userPreferencesService.GetBool(DidShowSuperSummerViewKey); }
			set { _userPreferencesService.PutBool(DidShowSuperSummerViewKey, value); }
		}

		/// <summary>
		/// Saved as the tick count in text. For example, a value with 638000000000000000 ticks is
		/// stored as that digit string and read back with new DateTime(ticks), which drops the
		/// DateTimeKind.
		/// </summary>
		public DateTime BigMacRockNotificationLastShownTime
		{
			set
			{
				_userPreferencesService.PutString(
					BigMacRockNotificationLastShownTimeKey, value.Ticks.ToString());
			}

			get
			{
				string timestamp = _userPreferencesService.GetString(
					BigMacRockNotificationLastShownTimeKey);
				// A missing or empty entry reads as new DateTime(), the zero-tick value, rather
				// than throwing; any other text goes through long.Parse, which throws if it is not
				// a whole number.
				if (string.IsNullOrEmpty(timestamp))
				{
					return new DateTime();
				}
				else
				{
					return new DateTime(long.Parse(timestamp));
				}
			}
		}

		public bool DidShowMcCafeView
		{
			get { return _userPreferencesService.GetBool(DidShowMcCafeViewKey); }
			set { _userPreferencesService.PutBool(DidShowMcCafeViewKey, value); }
		}

		/// <summary>
		/// Property and key names differ: this flag is stored under HasPushSettingsSyncKey.
		/// </summary>
		public bool HasSyncPushAfterLogin
		{
			get
			{
				return _userPreferencesService.GetBool(HasPushSettingsSyncKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPushSettingsSyncKey, value);
			}
		}

		public bool HasShownForceUpdateScreen
		{
			get { return _userPreferencesService.GetBool(HasShownForceUpdateScreenModelKey); }
			set { _userPreferencesService.PutBool(HasShownForceUpdateScreenModelKey, value); }
		}

		public bool HasPlayedInTheOldFirstCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheOldFirstCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheOldFirstCampainWeekKey, value);
			}
		}

		public bool HasPlayedInTheOldSecondCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheOldSecondCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheOldSecondCampainWeekKey, value);
			}
		}

		public bool HasPlayedInTheOldThirdCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheOldThirdCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheOldThirdCampainWeekKey, value);
			}
		}

		public bool HasPlayedInTheFirstCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheFirstCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheFirstCampainWeekKey, value);
			}
		}

		public bool HasPlayedInTheSecondCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheSecondCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheSecondCampainWeekKey, value);
			}
		}

		public bool HasPlayedInTheThirdCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheThirdCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheThirdCampainWeekKey, value);
			}
		}

		/// <summary>
		/// Reads the key spelled Forth; the property name's spelling is not what is stored.
		/// </summary>
		public bool HasPlayedInTheFourthCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheForthCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheForthCampainWeekKey, value);
			}
		}

		public bool HasPlayedInTheFifthCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheFifthCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheFifthCampainWeekKey,
					value);
			}
		}

		public bool HasPlayedInTheSixthCampainWeek
		{
			get
			{
				return _userPreferencesService.GetBool(HasPlayedInTheSixthCampainWeekKey);
			}
			set
			{
				_userPreferencesService.PutBool(HasPlayedInTheSixthCampainWeekKey, value);
			}
		}

		public bool DidShowSchirmespannen
		{
			get { return _userPreferencesService.GetBool(DidShowSchirmespannenKey); }
			set { _userPreferencesService.PutBool(DidShowSchirmespannenKey, value); }
		}

		public bool DidShowSchirmespannenPrerelease
		{
			get { return _userPreferencesService.GetBool(DidShowSchirmespannenPrereleaseKey); }
			set { _userPreferencesService.PutBool(DidShowSchirmespannenPrereleaseKey, value); }
		}

		/// <summary>
		/// Every flag is independent, and nothing in this class resets one, so a flag written true
		/// stays true until a caller writes false.
		/// </summary>
		public bool DidShowNewGlobalAppOverlay
		{
			get { return _userPreferencesService.GetBool(DidShowNewGlobalAppOverlayKey); }
			set { _userPreferencesService.PutBool(DidShowNewGlobalAppOverlayKey, value); }
		}
	}
}
