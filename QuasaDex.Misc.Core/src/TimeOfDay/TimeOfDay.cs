/*
 * A clock time of hours, minutes and seconds, kept in range by the property setters. The setters
 * throw ArgumentException outside 0–23, 0–59 and 0–59. Ordering, equality and hashing all reduce
 * to TotalSeconds, the number of seconds since midnight. Parse and TryParse read "hh:mm" or
 * "hh:mm:ss". A DateTime extension and the comparison operators let a DateTime's clock time be
 * compared with this value while ignoring the date.
 */
using System;

namespace QuasaDex.Misc.Core.TimeOfDay
{
    public struct TimeOfDay : IComparable<TimeOfDay>
    {
        const int MinutesPerHour = 60;
        const int SecondsPerHour = 60*60;
        const int SecondsPerMinute = 60;

        int _hours;
        int _minutes;
        int _seconds;

        /// <summary>
        /// The fields are assigned first because a struct constructor must set every field before
        /// it uses its own properties. The property writes then run the range checks, so new
        /// TimeOfDay(24, 0) throws.
        /// </summary>
        public TimeOfDay(int hours, int minutes, int seconds = 0)
        {
            _hours = hours;
            _minutes = minutes;
            _seconds = seconds;

            Hours = _hours;
            Minutes = _minutes;
            Seconds = _seconds;
        }

        public int Hours
        {
            get { return _hours; }
            set
            {
                if (value < 0 || value >= 24)
                    throw new ArgumentException("Hours must be between 0 (inclusive) and 24 (exclusive)");
                _hours = value;
            }
        }

        public int Minutes
        {
            get { return _minutes; }
            set
            {
                if (value < 0 || value >= 60)
                    throw new ArgumentException("Minutes must be between 0 (inclusive) and 60 (exclusive)");
                _minutes = value;
            }
        }

        public int Seconds
        {
            get { return _seconds; }
            set
            {
                if (value < 0 || value >= 60)
                    throw new ArgumentException("Seconds must be between 0 (inclusive) and 60 (exclusive)");
                _seconds = value;
            }
        }

        public int TotalMinutes
        {
            get { return Hours*MinutesPerHour + Minutes; }
            // Sets the hours and minutes from a minute count and leaves Seconds as it was; for
            // example 125 gives 02:05. A value of 1440 or more throws from the Hours setter.
            set
            {
                Hours = value/MinutesPerHour;
                Minutes = value%MinutesPerHour;
            }
        }

        public int TotalSeconds
        {
            get { return Hours*SecondsPerHour + Minutes*SecondsPerMinute + Seconds; }
            // Example: 3725 gives Hours 1 with a remainder of 125, then Minutes 2 and Seconds 5. A
            // value of 86400 or more throws because Hours reaches 24.
            set
            {
                Hours = value/SecondsPerHour;
                int overflow = value%SecondsPerHour;
                Minutes = overflow/SecondsPerMinute;
                Seconds = overflow%SecondsPerMinute;
            }
        }

        /// <summary>
        /// Each colon-separated part goes through int.TryParse, so "7:5" gives 07:05:00. A
        /// well-formed but out-of-range string such as "25:00" also ends in an ArgumentException,
        /// thrown from the setters.
        /// </summary>
        public static TimeOfDay Parse(string timeOfDayString)
        {
            var parts = timeOfDayString.Split(':');
            int hours, minutes;
            if (parts.Length == 2)
            {
                if (int.TryParse(parts[0], out hours) &&
                    int.TryParse(parts[1], out minutes))
                {
                    return new TimeOfDay(hours, minutes);
                }
            }
            else if (parts.Length == 3)
            {
                int seconds;
                if (int.TryParse(parts[0], out hours) &&
                    int.TryParse(parts[1], out minutes) &&
                    int.TryParse(parts[2], out seconds))
                {
                    return new TimeOfDay(hours, minutes, seconds);
                }
            }
            throw new ArgumentException(string.Format(
                "String must either be in hh:mm or hh:mm:ss format but was '{0}'",
                timeOfDayString));
        }

        /// <summary>
        /// Catching ArgumentException covers both a bad format and out-of-range parts; on failure,
        /// result is 00:00:00.
        /// </summary>
        public static bool TryParse(string timeOfDayString, out TimeOfDay result)
        {
            try
            {
                result = Parse(timeOfDayString);
                return true;
            }
            catch (ArgumentException)
            {
                result = default(TimeOfDay);
                return false;
            }
        }

        /// <summary>
        /// Returns the difference in seconds rather than -1, 0 or 1, and the operators use only its
        /// sign. Both values lie within 0–86399, so the subtraction cannot overflow.
        /// </summary>
        public int CompareTo(TimeOfDay other)
        {
            return TotalSeconds - other.TotalSeconds;
        }

        public static bool operator ==(TimeOfDay firstTimeOfDay, TimeOfDay secondTimeOfDay)
        {
            return firstTimeOfDay.Equals(secondTimeOfDay);
        }

        public static bool operator !=(TimeOfDay firstTimeOfDay, TimeOfDay secondTimeOfDay)
        {
            return !firstTimeOfDay.Equals(secondTimeOfDay);
        }

        public static bool operator <(TimeOfDay firstTimeOfDay, TimeOfDay secondTimeOfDay)
        {
            return firstTimeOfDay.CompareTo(secondTimeOfDay) < 0;
        }

        public static bool operator >(TimeOfDay firstTimeOfDay, TimeOfDay secondTimeOfDay)
        {
            return firstTimeOfDay.CompareTo(secondTimeOfDay) > 0;
        }

        public static bool operator <=(TimeOfDay firstTimeOfDay, TimeOfDay secondTimeOfDay)
        {
            return firstTimeOfDay.CompareTo(secondTimeOfDay) <= 0;
        }

        public static bool operator >=(TimeOfDay firstTimeOfDay, TimeOfDay secondTimeOfDay)
        {
            return firstTimeOfDay.CompareTo(secondTimeOfDay) >= 0;
        }

        /// <summary>
        /// The DateTime operators use only Hour, Minute and Second, so the date and any
        /// milliseconds are ignored; for example, 10:00:00 &lt; a DateTime at 10:00:00.900 is
        /// false.
        /// </summary>
        public static bool operator <(TimeOfDay timeOfDay, DateTime dateTime)
        {
            return timeOfDay < dateTime.GetTimeOfDay();
        }

        public static bool operator >(TimeOfDay timeOfDay, DateTime dateTime)
        {
            return timeOfDay > dateTime.GetTimeOfDay();
        }

        public static bool operator <=(TimeOfDay timeOfDay, DateTime dateTime)
        {
            return timeOfDay <= dateTime.GetTimeOfDay();
        }

        public static bool operator >=(TimeOfDay timeOfDay, DateTime dateTime)
        {
            return timeOfDay >= dateTime.GetTimeOfDay();
        }

        /// <summary>
        /// Two values are equal when their TotalSeconds match, which stays consistent with
        /// GetHashCode returning TotalSeconds.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TimeOfDay)
            {
                return TotalSeconds == ((TimeOfDay) obj).TotalSeconds;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return TotalSeconds;
        }

        /// <summary>
        /// Zero-padded "hh:mm", such as "09:05"; ToString adds ":ss".
        /// </summary>
        public string ToShortString()
        {
            return string.Format("{0:00}:{1:00}", Hours, Minutes);
        }

        public override string ToString()
        {
            return string.Format("{0:00}:{1:00}:{2:00}", Hours, Minutes, Seconds);
        }
    }

    public static class TimeOfDayDateTimeExtensionMethods
    {
        public static TimeOfDay GetTimeOfDay(this DateTime dateTime)
        {
            return new TimeOfDay(dateTime.Hour, dateTime.Minute, dateTime.Second);
        }
    }
}
