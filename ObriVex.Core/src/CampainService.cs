/*
 * Answers, for each campaign, whether the current moment lies inside that campaign's fixed date
 * window. Each method builds its own bounds, reads DateTime.Now once where it needs the clock, and
 * compares, so no method keeps state or depends on another and they can be called in any order.
 * Callers combine the answers themselves: several windows overlap, such as the contest chain
 * inside the December range, and others are set back to back. DateTime comparison looks only at
 * ticks and ignores Kind, so bounds built with DateTimeKind.Local and bounds built without a Kind
 * behave the same against DateTime.Now.
 */
using System;

namespace ObriVex.Core
{
    /// <summary>
    /// Date windows for campaigns. Most ranges are inclusive on both ends, running from 00:00:00 on
    /// the start day to 23:59:59 on the end day, and are checked against device-local DateTime.Now.
    /// </summary>
    public class CampainService : ICampainService
    {

        /// <summary>
        /// This window has no end, so once the start has passed it stays true for every later call.
        /// </summary>
        public bool IsMcFirstTime()
        {
            // Strictly after 10:30 local time on that day. At exactly 10:30:00 this returns false.
            var start = new DateTime(2018, 4, 10, 10, 30, 0, DateTimeKind.Local);
            return start < DateTime.Now;
        }


        /// <summary>
        /// Inclusive window, so at 23:59:59.5 on the last day now is already past end and this
        /// returns false.
        /// </summary>
        public bool IsMcDealTime()
        {
            // The clock is read once so that both bound checks test the same instant. A second
            // read could fall on the other side of a bound between the two checks.
            var now = DateTime.Now;
            var start = new DateTime(2018, 1, 4, 0, 0, 0);
            var end = new DateTime(2018, 3, 28, 23, 59, 59);
            // For example, Mar 28 at 12:00 gives true and Mar 29 at 00:00:00 gives false. This
            // window also contains the one-week window checked by IsMcCafeTassenTime, so both are
            // true from Feb 5 to 11.
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the date from the caller instead of reading the clock, so it can be checked
        /// against any moment.
        /// </summary>
        public bool IsChristmasTime(DateTime date)
        {
            // The Kind of the date passed in is not used, because only its clock reading is
            // compared. A UTC value of Dec 24 23:00 is therefore treated as 23:00 on Dec 24 and
            // gives true.
            var start = new DateTime(2017, 11, 10, 0, 0, 0);
            var end = new DateTime(2017, 12, 24, 23, 59, 59);
            if (date >= start && date <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Covers the same December days that the single-brand contest methods below split into
        /// short sub-ranges.
        /// </summary>
        public bool IsContestTime()
        {
            // The nine single-brand contest methods split these days between them, so on any whole
            // second from Dec 1 to Dec 24 exactly one of them is true with this one. In the final
            // fraction of a second after 23:59:59 on a boundary day, such as Dec 2 23:59:59.5,
            // this method is still true while neither neighbouring sub-range matches.
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 1, 0, 0, 0);
            var end = new DateTime(2017, 12, 24, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always false, whatever the date.
        /// </summary>
        public bool IsSuperCombiTime()
        {
            // The clock is not read here, so the result does not change over time.
            return false;
        }           

        public bool IsHungryNewsTime()
        {
            // True until the expiry moment and false from then on. There is no start date.
            var expirationDate = new DateTime(2017, 12, 31, 23, 59, 59, DateTimeKind.Local);
            // The comparison is strict, so at exactly 23:59:59 on Dec 31 this already returns
            // false.
            return expirationDate > DateTime.Now;
        }

        /// <summary>
        /// The contest methods from here to IsBarcelonaContest use back-to-back day ranges with no
        /// gaps or overlaps, for example Dec 1–2, then Dec 3–5, then Dec 6–7.
        /// </summary>
        public bool IsMercedesContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 1, 0, 0, 0);
            var end = new DateTime(2017, 12, 2, 23, 59, 59);
            if (now >= start && now <= end) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Begins the instant after the previous sub-range ends its day. Dec 3 00:00:00 gives true
        /// here, and Dec 2 23:59:59 gives true only in the method above.
        /// </summary>
        public bool IsSamsungContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 3, 0, 0, 0);
            var end = new DateTime(2017, 12, 5, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsActiveVacationContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 6, 0, 0, 0);
            var end = new DateTime(2017, 12, 7, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsHahnenkammRacingContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 8, 0, 0, 0);
            var end = new DateTime(2017, 12, 9, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsHasbroContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 10, 0, 0, 0);
            var end = new DateTime(2017, 12, 12, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsWinterVacationContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 13, 0, 0, 0);
            var end = new DateTime(2017, 12, 14, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsSonyContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 15, 0, 0, 0);
            var end = new DateTime(2017, 12, 17, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsMcDeliveryContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 18, 0, 0, 0);
            var end = new DateTime(2017, 12, 20, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Last and longest link of the contest chain at four days. It ends at the same moment as
        /// IsContestTime and IsChristmasTime.
        /// </summary>
        public bool IsBarcelonaContest()
        {
            var now = DateTime.Now;
            var start = new DateTime(2017, 12, 21, 0, 0, 0);
            var end = new DateTime(2017, 12, 24, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spans Aug 31 to Dec 31, about four months, and shares no day with the preview window
        /// below.
        /// </summary>
        public bool IsBonusBookTime()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 8, 31, 0, 0, 0);
            var end = new DateTime(2018, 12, 31, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsBonusBookPreviewTime()
        {
            var now = DateTime.Now;
            // Starts on Dec 25, the day after the contest chain ends, and lasts three days.
            var start = new DateTime(2017, 12, 25, 0, 0, 0);
            var end = new DateTime(2017, 12, 27, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsMcCafeTassenTime()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 2, 5, 0, 0, 0);
            var end = new DateTime(2018, 2, 11, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Has no start date, so it is true for every moment up to the end, including any past
        /// date.
        /// </summary>
        public bool IsEasterPreviewTime()
        {
            var now = DateTime.Now;
            var end = new DateTime(2018, 3, 12, 23, 59, 59);
            // Only the end is checked, and the next method starts on Mar 13. At Mar 12 23:59:59.5
            // neither of the two is true.
            if (now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsEasterTime()
        {
            var now = DateTime.Now;
            // Mar 13 to 28 also lies inside the deal window checked by IsMcDealTime, so both are
            // true on those days.
            var start = new DateTime(2018, 3, 13, 0, 0, 0);
            var end = new DateTime(2018, 4, 8, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These week windows do not run in order. FourthCampainWeek falls in April, before the
        /// first three in May and June.
        /// </summary>
        public bool FirstCampainWeek()
        {
            var now = DateTime.Now;
            // The three numbered campaign windows run back to back from May 28 to Jun 17: May 28
            // to 31, Jun 1 to 4 and Jun 5 to 17. Despite the names, they are four, four and
            // thirteen days long.
            var start = new DateTime(2018, 5, 28, 0, 0, 0);
            var end = new DateTime(2018, 5, 31, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool SecondCampainWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 6, 1, 0, 0, 0);
            var end = new DateTime(2018, 6, 4, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool ThirdCampainWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 6, 5, 0, 0, 0);
            var end = new DateTime(2018, 6, 17, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spans Apr 3–9, which overlaps the start of IsMcFirstTime on Apr 10 only at the edge. The
        /// two never overlap.
        /// </summary>
        public bool FourthCampainWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 4, 3, 0, 0, 0);
            var end = new DateTime(2018, 4, 9, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool FiftyYearsOfBigMacTime()
        {
            var now = DateTime.Now;
            // Ends on May 27, the day before the first campaign week and the whole-run window
            // below begin, so the two campaigns meet without overlapping.
            var start = new DateTime(2018, 5, 17, 0, 0, 0);
            var end = new DateTime(2018, 5, 27, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Covers the whole run of the numbered BigMacRocks weeks, Jun 18 to Aug 26, and also the
        /// earlier Old weeks.
        /// </summary>
        public bool BigMacRocksTime()
        {
            var now = DateTime.Now;
            // True whenever any one of the Old or numbered weeks below is true, because their
            // ranges together fill May 28 to Aug 26 with no missing day.
            var start = new DateTime(2018, 5, 28, 0, 0, 0);
            var end = new DateTime(2018, 8, 26, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same dates as FirstCampainWeek. The Old* weeks repeat the three CampainWeek ranges, and
        /// the weeks without Old run on from Jun 18 without gaps.
        /// </summary>
        public bool OldFirstBigMacRocksWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 5, 28, 0, 0, 0);
            var end = new DateTime(2018, 5, 31, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool FirstBigMacRocksWeek()
        {
            // Begins on Jun 18, the day after the third Old week ends on Jun 17.
            var now = DateTime.Now;
            var start = new DateTime(2018, 6, 18, 0, 0, 0);
            var end = new DateTime(2018, 6, 24, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool OldSecondBigMacRocksWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 6, 1, 0, 0, 0);
            var end = new DateTime(2018, 6, 4, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool SecondBigMacRocksWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 6, 25, 0, 0, 0);
            var end = new DateTime(2018, 7, 1, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool OldThirdBigMacRocksWeek()
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 6, 5, 0, 0, 0);
            var end = new DateTime(2018, 6, 17, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool ThirdBigMacRocksWeek()
        {
            var now = DateTime.Now;
            // From this week on, each numbered week lasts fourteen days: Jul 2 to 15, Jul 16 to
            // 29, Jul 30 to Aug 12 and Aug 13 to 26.
            var start = new DateTime(2018, 7, 2, 0, 0, 0);
            var end = new DateTime(2018, 7, 15, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool FourthBigMacRocksWeek() {
            var now = DateTime.Now;
            var start = new DateTime(2018, 7, 16, 0, 0, 0);
            var end = new DateTime(2018, 7, 29, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool FifthBigMacRocksWeek() {
            var now = DateTime.Now;
            var start = new DateTime(2018, 7, 30, 0, 0, 0);
            var end = new DateTime(2018, 8, 12, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool SixthBigMacRocksWeek() {
            var now = DateTime.Now;
            // Ends at the same moment as the whole-run window, so the last numbered week and that
            // window turn false together.
            var start = new DateTime(2018, 8, 13, 0, 0, 0);
            var end = new DateTime(2018, 8, 26, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        // Schirmespannen Campaign
        public bool IsSchirmespannenTime() 
        {
            var now = DateTime.Now;
            // Overlaps the third to sixth numbered weeks above, so both campaigns can be active at
            // once from Jul 3 to Aug 26.
            var start = new DateTime(2018, 7, 3, 0, 0, 0);
            var end = new DateTime(2018, 8, 31, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsSchirmespannenTeaserTime() 
        {
            var now = DateTime.Now;
            // Ends on Jul 2, the day before the main window starts. That day also lies in the
            // prerelease window and in the first blue range, so all three are true then.
            var start = new DateTime(2018, 6, 29, 0, 0, 0);
            var end = new DateTime(2018, 7, 2, 23, 59, 59);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts at 08:00 and not at midnight, so on Jul 3 before 08:00 IsSchirmespannenTime is
        /// true while this returns false.
        /// </summary>
        public bool IsSchirmespannenStartTime() 
        {
            var now = DateTime.Now;
            // For example, Jul 3 at 07:59:59 gives false and 08:00:00 gives true. Marking the
            // bounds Local does not change the comparison.
            var start = new DateTime(2018, 7, 3, 8, 0, 0, DateTimeKind.Local);
            var end = new DateTime(2018, 8, 31, 23, 59, 59, DateTimeKind.Local);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Begins one day before IsSchirmespannenTime and ends on the same day.
        /// </summary>
        public bool IsSchirmespannenPrereleaseTime() 
        {
            var now = DateTime.Now;
            // Covers the whole main window plus Jul 2.
            var start = new DateTime(2018, 7, 2, 0, 0, 0, DateTimeKind.Local);
            var end = new DateTime(2018, 8, 31, 23, 59, 59, DateTimeKind.Local);
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A color is picked by week. Blue, pink, green and red share out Jul 2 to Aug 31 without
        /// overlap, with blue covering Aug 14–31 across two back-to-back ranges.
        /// </summary>
        public bool IsSchirmespannenBlueTime() 
        {
            var now = DateTime.Now;
            var firstWeekStart = new DateTime(2018, 7, 2, 0, 0, 0);
            var firstWeekEnd = new DateTime(2018, 7, 9, 23, 59, 59);
            var secondWeekStart = new DateTime(2018, 7, 24, 0, 0, 0);
            var secondWeekEnd = new DateTime(2018, 7, 30, 23, 59, 59);
            var thirdWeekStart = new DateTime(2018, 8, 14, 0, 0, 0);
            var thirdWeekEnd = new DateTime(2018, 8, 20, 23, 59, 59);
            var fourthWeekStart = new DateTime(2018, 8, 21, 0, 0, 0);
            var fourthWeekEnd = new DateTime(2018, 8, 31, 23, 59, 59);
            // In time order, the colors run blue Jul 2 to 9, pink Jul 10 to 16, green Jul 17 to
            // 23, blue Jul 24 to 30, red Jul 31 to Aug 6, pink Aug 7 to 13 and blue Aug 14 to 31.
            // Aug 25 matches the fourth range here, while Jul 20 matches none and falls to green.
            if (
                (now >= firstWeekStart && now <= firstWeekEnd) ||
                (now >= secondWeekStart && now <= secondWeekEnd) ||
                (now >= thirdWeekStart && now <= thirdWeekEnd) ||
                (now >= fourthWeekStart && now <= fourthWeekEnd)
            )
            {
                return true;
            }
            return false;
        }

        public bool IsSchirmespannenPinkTime() 
        {
            var now = DateTime.Now;
            var firstWeekStart = new DateTime(2018, 7, 10, 0, 0, 0);
            var firstWeekEnd = new DateTime(2018, 7, 16, 23, 59, 59);
            var secondWeekStart = new DateTime(2018, 8, 7, 0, 0, 0);
            var secondWeekEnd = new DateTime(2018, 8, 13, 23, 59, 59);
            // Either of the two weeks is enough. Jul 12 and Aug 10 both give true, and the days
            // between them go to the other colors.
            if (
                (now >= firstWeekStart && now <= firstWeekEnd) ||
                (now >= secondWeekStart && now <= secondWeekEnd)
            )
            {
                return true;
            }
            return false;
        }

        public bool IsSchirmespannenGreenTime() 
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 7, 17, 0, 0, 0);
            var end = new DateTime(2018, 7, 23, 23, 59, 59);
            // Green has a single week, so at most one range needs checking.
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        public bool IsSchirmespannenRedTime() 
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 7, 31, 0, 0, 0);
            var end = new DateTime(2018, 8, 6, 23, 59, 59);
            // Red is the only color between the second blue range and the second pink range.
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        // New app promotion campaign
        public bool IsPresentGlobalAppTime() 
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 9, 7, 0, 0, 0);
            var end = new DateTime(2018, 9, 10, 23, 59, 59);
            // Spans four days and ends on Sep 10, two days before the unavailable window ends.
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Open-ended, so it stays true for every moment from the start onwards.
        /// </summary>
        public bool IsNewAppTime() 
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 9, 13, 0, 0, 0);
            // The comparison includes the start, so Sep 13 at 00:00:00 already gives true.
            if (now >= start)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Fills the gap between IsPresentGlobalAppTime, which ends Sep 10, and IsNewAppTime, which
		/// starts Sep 13.
		/// </summary>
		public bool IsAppUnavailableTime() 
        {
            var now = DateTime.Now;
            var start = new DateTime(2018, 9, 11, 0, 0, 0);
            var end = new DateTime(2018, 9, 12, 23, 59, 59);
            // Only two days long, Sep 11 and 12, which makes the three app methods tile Sep 7
            // onward with no missing day.
            if (now >= start && now <= end)
            {
                return true;
            }
            return false;
        }
    }
}
