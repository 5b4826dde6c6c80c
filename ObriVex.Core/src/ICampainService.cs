/*
 * Switches deciding which campaigns, contests, news and promotions are active. IsChristmasTime
 * takes the date to test; every other member takes no argument. Week checks come in groups: four
 * campaign weeks, and three old plus six current BigMacRocks weeks, the same counts as the
 * HasPlayedIn week flags in IUserPreferencesService.
 */
using System;
using MvvmCross.Platform.Converters;

namespace ObriVex.Core
{
	public interface ICampainService
	{
		bool IsMcFirstTime();

		bool IsMcDealTime();

		bool IsChristmasTime(System.DateTime date);

		bool IsContestTime();

		bool IsSuperCombiTime();

        bool IsHungryNewsTime();

		bool IsMercedesContest();

		bool IsSamsungContest();

		bool IsActiveVacationContest();

		bool IsHahnenkammRacingContest();

		bool IsHasbroContest();

		bool IsWinterVacationContest();

		bool IsSonyContest();

		bool IsMcDeliveryContest();

		bool IsBarcelonaContest ();

		bool IsBonusBookTime();

		bool IsBonusBookPreviewTime();

		bool IsMcCafeTassenTime();

		bool IsEasterTime();

		bool IsEasterPreviewTime();

		bool FirstCampainWeek ();

		bool SecondCampainWeek ();

		bool ThirdCampainWeek ();

		bool FourthCampainWeek ();

		bool FiftyYearsOfBigMacTime();

		bool BigMacRocksTime ();

		bool OldFirstBigMacRocksWeek ();

		bool OldSecondBigMacRocksWeek ();

		bool OldThirdBigMacRocksWeek ();

		bool FirstBigMacRocksWeek ();

		bool SecondBigMacRocksWeek ();

		bool ThirdBigMacRocksWeek ();

		bool FourthBigMacRocksWeek ();

		bool FifthBigMacRocksWeek ();

		bool SixthBigMacRocksWeek ();

		/// <summary>
		/// Schirmespannen has teaser, start and prerelease phases plus four color-named periods.
		/// </summary>
		bool IsSchirmespannenTime();

		bool IsSchirmespannenTeaserTime();

		bool IsSchirmespannenStartTime();

		bool IsSchirmespannenPrereleaseTime();

		bool IsSchirmespannenBlueTime();

		bool IsSchirmespannenPinkTime();

		bool IsSchirmespannenGreenTime();

		bool IsSchirmespannenRedTime();

        /// <summary>
        /// App-wide switches not tied to one campaign: presenting the global app, a new app, and
        /// app unavailability.
        /// </summary>
        bool IsPresentGlobalAppTime();

        bool IsNewAppTime();

        bool IsAppUnavailableTime();
	}
}
