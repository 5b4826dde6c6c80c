/*
 * JSON converter that parses ISO date strings with the base converter, then passes each DateTime
 * result through the time zone converter service so the value comes back as UTC.
 */
namespace ObriVex.Core
{
    using System;
    using MvvmCross.Platform;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class BackendDateTimeConverter : IsoDateTimeConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object result = base.ReadJson(reader, objectType, existingValue, serializer);
            // A null or any non-DateTime result is returned exactly as the base converter produced
            // it.
            if (result is DateTime)
            {
                DateTime dateTime = (DateTime)result;
                ITimeZoneConverterService converterService = Mvx.Resolve<ITimeZoneConverterService>();
                return converterService.ConvertUnspecifiedDateTimeToUtcByApplyingGermanTimeZoneInfo(dateTime);
            }
            else
            {
                return result;
            }
        }
    }
}
