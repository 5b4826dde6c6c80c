// Stand-in for Java.Util.Calendar and GregorianCalendar of Mono.Android (months count from 0).
using System;

namespace Java.Util
{
    public class Calendar : Java.Lang.Object
    {
        public long TimeInMillis { get; set; }
    }

    public class GregorianCalendar : Calendar
    {
        public GregorianCalendar(int year, int month, int dayOfMonth)
        {
            TimeInMillis = new DateTimeOffset(new DateTime(year, month + 1, dayOfMonth)).ToUnixTimeMilliseconds();
        }
    }
}
