/*
 * Converts DateTime values with no kind to UTC by treating them as Europe/Berlin local time,
 * implementing ITimeZoneConverterService. Values already marked Utc or Local pass through
 * unchanged.
 */
using System;
using ObriVex.Core;

namespace ObriVex.Shared
{
    public class TimeZoneConverterService : ITimeZoneConverterService
    {
        public const string GermanTimeZoneInfoId = "Europe/Berlin";

        public TimeZoneConverterService()
        {
        }

        public DateTime ConvertUnspecifiedDateTimeToUtcByApplyingGermanTimeZoneInfo(DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                var timeZoneInfo = GetGermanTimeZoneInfo();
                // For example, 12:00 in July (UTC+2) becomes 10:00 UTC. A time inside the
                // spring-forward gap throws.
                return TimeZoneInfo.ConvertTimeToUtc(dateTime, sourceTimeZone: timeZoneInfo);
            }
            else
            {
                return dateTime;
            }
        }

        private TimeZoneInfo GetGermanTimeZoneInfo()
        {
            return TimeZoneInfo.FindSystemTimeZoneById(GermanTimeZoneInfoId);
        }
    }
}
