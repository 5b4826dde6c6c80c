/*
 * Date checks for the December advent period; all but one take the date to test.
 */
using System;

namespace ObriVex.Core
{
	public interface IAdventCalendarService
	{
		bool IsChristmasTime(System.DateTime date);

        bool IsDecember(System.DateTime date);

        bool IsCurrentDateInDecember();

        bool IsDateBetweenTheTwentyFifthAndTheThirtiesOfDecember(System.DateTime date);
	}
}
