/*
 * Serializes Gender enums as strings and maps None to Sir in both directions. A JSON null reads as
 * null. A string token is parsed by the base converter and None becomes Sir, so "None" reads as
 * Sir. Other tokens, such as numbers, are returned by the base converter without that mapping.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObriVex.Core
{
	public class GenderEnumConverter : StringEnumConverter
	{   
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            object valueToWrite = value;

            if ((Gender)value == Gender.None) {
                valueToWrite = Gender.Sir;
            }

            base.WriteJson(writer, valueToWrite, serializer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            if (reader.TokenType == JsonToken.String) {
                Gender result = (Gender)base.ReadJson(reader, objectType, existingValue, serializer);

                if (result == Gender.None) {
                    result = Gender.Sir;
                }

                return result;
            }

            return base.ReadJson(reader, objectType, existingValue, serializer);
        }

    }
}
