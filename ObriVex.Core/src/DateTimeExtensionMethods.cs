using System;
using System.Linq;
using System.Text;
using System.Globalization;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    /// <summary>
    /// Extension methods for DateTime and DayOfWeek values
    /// </summary>
    public static class DateTimeExtensionMethods
    {
        /// <summary>
        /// ISO 8601 format string in the local timezone with minute offset
        /// </summary>
        public const string Iso8601Format = "yyyy'-'MM'-'dd'T'HH':'mm':'ss%K";

        /// <summary>
        /// Converts the given date time to a DateTime value irregardless of its DateTime.Kind
        /// </summary>
        /// <returns>The date time in UTC format.</returns>
        /// <param name="dateTime">Date time.</param>
        /// <param name="kindAssumedIfUnspecified">
        /// Kind assumed if the given DateTime.Kind is unspecified,
        /// hence which kind should be used regarding the given DateTime.Kind in this case. The default is UTC.
        /// </param>
        public static DateTime ToDateTimeInUtc(this DateTime dateTime,
                                               DateTimeKind kindAssumedIfUnspecified = DateTimeKind.Utc)
        {
            // Unspecified values are first labelled with the assumed kind; ToUniversalTime alone
            // would treat them as local.
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                return DateTime.SpecifyKind(dateTime, kindAssumedIfUnspecified).ToUniversalTime();
            }
            return dateTime.ToUniversalTime();
        }

        /// <summary>
        /// Converts the given date time to a DateTime value irregardless of its DateTime.Kind
        /// </summary>
        /// <returns>The date time in Local format.</returns>
        /// <param name="dateTime">Date time.</param>
        /// <param name="kindAssumedIfUnspecified">
        /// Kind assumed if the given DateTime.Kind is unspecified,
        /// hence which kind should be used regarding the given DateTime.Kind in this case. The default is UTC.
        /// </param>
        public static DateTime ToDateTimeInLocalTime(this DateTime dateTime,
                                                     DateTimeKind kindAssumedIfUnspecified = DateTimeKind.Utc)
        {
            // Same rule as ToDateTimeInUtc: an unspecified value is taken as the assumed kind, UTC
            // by default, before converting.
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                return DateTime.SpecifyKind(dateTime, kindAssumedIfUnspecified).ToLocalTime();
            }
            return dateTime.ToLocalTime();
        }

        /// <summary>
        /// Gets a short date string in the local time zone using the short format from the resources
        /// </summary>
        /// <returns>The short string.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToDotNotation(this DateTime dateTime)
        {
            // default(DateTime) marks a missing date here and gives an empty string instead of a
            // year-1 date.
            if (dateTime != default(DateTime))
            {
                // ToLocalTime treats an unspecified kind as UTC, so unspecified values shift by
                // the device offset.
                var localTime = dateTime.ToLocalTime();
                // The pattern comes from the resources, so the output differs per localisation; it
                // is formatted with the current culture.
                var dateString = localTime.ToString(NMResources.GetString("DateTimeExtensionMethodsShortFormat"));

                return dateString;
            }
            Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
            return string.Empty;
        }

        /// <summary>
        /// Converts the given date time to a common date string in the local timezone to be displayed by UI classes.
        /// The format is taken from the resources
        /// </summary>
        /// <returns>The date string.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToDateString(this DateTime dateTime)
        {
            if (dateTime != default(DateTime))
            {
                var localTime = dateTime.ToLocalTime();
                var dateString = localTime.ToString(NMResources.GetString("DateTimeExtensionMethodsDateStringFormat"));

                return dateString;
            }
            Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
            return string.Empty;
        }

        /// <summary>
        /// Converts the given date time to the full name of its month in the local timezone.
        /// </summary>
        /// <returns>The name of the month.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToFullMonthName(this DateTime dateTime)
        {
            if (dateTime != default(DateTime))
            {
                var localTime = dateTime.ToLocalTime();
                // "MMMM" gives the month name in the current culture, not necessarily German.
                var dateString = localTime.ToString("MMMM");
                return dateString;
            }
            Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
            return string.Empty;
        }

        /// <summary>
        /// Converts the given date time to a string for German-only UI number components in the local timezone.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToGermanDateOnlyStringInLocalTime(this DateTime dateTime)
        {
            if (dateTime != default(DateTime))
            {
                var localTime = dateTime.ToLocalTime();
                // Day and month have no padding: the 5th of March is "5.3.2024".
                var stringTime = localTime.ToString("d.M.yyyy");
                return stringTime;
            }
            Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
            return string.Empty;
        }

        /// <summary>
        /// Converts the given date time to a string for German-only UI number components in the local timezone with leading zeros.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToGermanDateOnlyStringWithLeadingZerosInLocalTime(this DateTime dateTime)
        {
            if (dateTime != default(DateTime))
            {
                var localTime = dateTime.ToLocalTime();
                // Padded form: the 5th of March is "05.03.2024".
                var stringTime = localTime.ToString("dd.MM.yyyy");
                return stringTime;
            }
            Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
            return string.Empty;
        }

        /// <summary>
        /// "Natural" in the sense of that today and yesterday are shown as "today, H:mm" and "yesterday, H:mm"
        /// instead of simply "d.M.yyyy"
        /// </summary>
        /// <returns>The natural german date string.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToNaturalGermanDateStringInLocalTime(this DateTime dateTime)
        {
            if (dateTime != default(DateTime))
            {
                var localTime = dateTime.ToLocalTime();

                // Compared against the device's local date, so the result changes with the device
                // clock and time zone.
                if (localTime.Date == DateTime.Now.Date)
                {
                    // The quotes make the resource word a literal so its letters are not read as
                    // format specifiers.
                    var format = string.Format("'{0}, 'H:mm", NMResources.GetString("common_today"));
                    return localTime.ToString(format);
                }
                // Adding a day turns "yesterday" into today's date, which also holds across month
                // and year ends.
                if (localTime.AddDays(1).Date == DateTime.Now.Date)
                {
                    var format = string.Format("'{0}, 'H:mm", NMResources.GetString("common_yesterday"));
                    return localTime.ToString(format);
                }

                return localTime.ToGermanDateOnlyStringInLocalTime();
            }
            Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
            return string.Empty;
        }

        /// <summary>
        /// Returns 
        /// true if this instance is same calendar day or future calendar day compared to compared to date time,
        /// false otherwise.
        /// </summary>
        /// <param name="dateTime">The date time of this instance</param>
        /// <param name="comparedToDateTime">The date time to compare to</param>
        public static bool IsSameDayOrFutureDayComparedTo(this DateTime dateTime, DateTime comparedToDateTime)
        {
            var comparedToDateTimeToUse = comparedToDateTime;
            // The kinds are aligned only when they differ and neither is unspecified; an
            // unspecified value is compared as it stands.
            if ((dateTime.Kind != DateTimeKind.Unspecified) && (dateTime.Kind != comparedToDateTime.Kind))
            {
                if ((dateTime.Kind == DateTimeKind.Local) && (comparedToDateTime.Kind == DateTimeKind.Utc))
                {
                    comparedToDateTimeToUse = comparedToDateTime.ToLocalTime();
                }
                else if ((dateTime.Kind == DateTimeKind.Utc) && (comparedToDateTime.Kind == DateTimeKind.Local))
                {
                    comparedToDateTimeToUse = comparedToDateTime.ToUniversalTime();
                }
            }
            // Packs the date as yyyymmdd so integer order matches calendar order: 2024-03-05
            // becomes 20240305. The time of day is ignored.
            var day = (dateTime.Year * 10000) + (dateTime.Month * 100) + dateTime.Day;
            var comparedTo = (comparedToDateTimeToUse.Year * 10000) +
                                 (comparedToDateTimeToUse.Month * 100) +
                                 comparedToDateTimeToUse.Day;
            return (day >= comparedTo);
        }

        /// <summary>
        /// Returns
        /// the iso 8601 string.
        /// in UTC format
        /// </summary>
        /// <returns>The iso 8601 string.</returns>
        /// <param name="dateTime">Date time.</param>
        public static string ToIso8601StringInUtc(this DateTime dateTime)
        {
            // InvariantCulture keeps the digits and separators fixed; after the UTC conversion %K
            // writes "Z".
            return dateTime.ToUniversalTime().ToString(Iso8601Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts this day of week to a new value between 1 ('Monday') up to 7 ('Sunday') inclusive a day of week
        /// </summary>
        /// <returns>A value between 1 ('Monday') up to 7 ('Sunday') inclusive or -1.</returns>
        /// <param name="dayOfWeek">Day of week.</param>
        public static int ToIntWith1ForMondayTo7ForSunday(this DayOfWeek dayOfWeek)
        {
            // Maps the .NET week, which starts on Sunday as 0, to one starting on Monday as 1.
            switch (dayOfWeek)
            {
                
                case DayOfWeek.Monday:
                    {
                        return 1;
                    }
                case DayOfWeek.Tuesday:
                    {
                        return 2;
                    }
                case DayOfWeek.Wednesday:
                    {
                        return 3;
                    }
                case DayOfWeek.Thursday:
                    {
                        return 4;
                    }
                case DayOfWeek.Friday:
                    {
                        return 5;
                    }
                case DayOfWeek.Saturday:
                    {
                        return 6;
                    }
                case DayOfWeek.Sunday:
                    {
                        return 7;
                    }
                // Reached only for values outside the DayOfWeek members, such as a cast integer.
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// Converts this day of week to a value between '01' ('Monday') up to '07' ('Sunday') inclusive a day of week
        /// </summary>
        /// <returns>A value '01' ('Monday') up to '07' ('Sunday') inclusive or <see cref="string.Empty"/>.</returns>
        /// <param name="dayOfWeek">Day of week.</param>
        public static string ToStringWith01ForMondayTo07ForSunday(this DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                
                case DayOfWeek.Monday:
                    {
                        return "01";
                    }
                case DayOfWeek.Tuesday:
                    {
                        return "02";
                    }
                case DayOfWeek.Wednesday:
                    {
                        return "03";
                    }
                case DayOfWeek.Thursday:
                    {
                        return "04";
                    }
                case DayOfWeek.Friday:
                    {
                        return "05";
                    }
                case DayOfWeek.Saturday:
                    {
                        return "06";
                    }
                case DayOfWeek.Sunday:
                    {
                        return "07";
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
