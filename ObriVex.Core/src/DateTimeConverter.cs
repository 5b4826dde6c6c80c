/*
 * Json.NET ISO converter set to a year-month-day format, so dates are written and parsed without a
 * time part.
 */
using Newtonsoft.Json.Converters;

namespace ObriVex.Core
{
    public class DateTimeConverter : IsoDateTimeConverter
    {
        public DateTimeConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
