/*
 * Treats an unspecified DateTime as German local time and converts it to UTC.
 */
using System;

namespace ObriVex.Core
{
	public interface ITimeZoneConverterService
	{
		DateTime ConvertUnspecifiedDateTimeToUtcByApplyingGermanTimeZoneInfo (DateTime dateTime);
	}
}
