/*
 * Answers date questions about December. Each check builds inclusive start and end bounds from the
 * current clock year and tests the given date against them, and IsCurrentDateInDecember applies
 * IsDecember to now.
 */
using System;
namespace ObriVex.Core
{
	public class AdventCalendarService : IAdventCalendarService
	{
		public AdventCalendarService()
		{
		}

		public bool IsChristmasTime(DateTime date)
		{
			// The range is 1 December 00:00:00 to 24 December 23:59:59, so 24 December 18:00
			// returns true and 25 December 00:00 returns false.
			DateTime first = new DateTime(DateTime.Now.Year, 12, 1, 0, 0, 0);
			DateTime last = new DateTime(DateTime.Now.Year, 12, 24, 23, 59, 59);
			if (date >= first && date <= last) { return true; }
			return false;
		}

		public bool IsDateBetweenTheTwentyFifthAndTheThirtiesOfDecember(DateTime date)
		{
			DateTime first = new DateTime(DateTime.Now.Year, 12, 25, 0, 0, 0);
			DateTime last = new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59);
			if (date >= first && date <= last) { return true; }
			return false;
		}

		public bool IsDecember(DateTime date)
		{
			DateTime first = new DateTime(DateTime.Now.Year, 12, 1, 0, 0, 0);
			DateTime last = new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59);
			if (date >= first && date <= last) { return true; }
			return false;
		}

		public bool IsCurrentDateInDecember()
		{
			return IsDecember(DateTime.Now);
		}
	}
}
