// Stand-in for MvvmCross's parameter (de)serialisation: objects to string dictionaries and back
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MvvmCross.Core.ViewModels
{
    public static class MvxSimpleValues
    {
        public static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid) || type == typeof(TimeSpan);
        }

        // The readable simple properties of an object (e.g. an anonymous one); null values are left out.
        public static IDictionary<string, string> ToDictionary(object values)
        {
            var result = new Dictionary<string, string>();
            if (values == null)
                return result;
            // A dictionary is read like any other object here, so a Dictionary<string, string>
            // yields only its Count; MvvmCross uses an IDictionary<string, string> as it stands.
            foreach (var property in values.GetType().GetProperties().Where(p => p.CanRead && IsSimple(p.PropertyType)
                && p.GetIndexParameters().Length == 0))
            {
                var value = property.GetValue(values);
                if (value != null)
                    result[property.Name] = Format(value);
            }
            return result;
        }

        static string Format(object value)
        {
            if (value is DateTime dateTime)
                return dateTime.ToString("o", CultureInfo.InvariantCulture);
            if (value is DateTimeOffset offset)
                return offset.ToString("o", CultureInfo.InvariantCulture);
            return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        public static object Parse(string text, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return string.IsNullOrEmpty(text) ? null : Parse(text, underlying);
            try
            {
                if (type == typeof(string))
                    return text;
                if (type.IsEnum)
                    return Enum.Parse(type, text, true);
                if (type == typeof(DateTime))
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                if (type == typeof(DateTimeOffset))
                    return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(Guid))
                    return Guid.Parse(text);
                if (type == typeof(TimeSpan))
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }

        // Rebuilds a complex object from the simple values its writable properties are named after.
        public static object Rebuild(IDictionary<string, string> data, Type type)
        {
            var result = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties().Where(p => p.CanWrite && IsSimple(p.PropertyType)))
                if (data.TryGetValue(property.Name, out var text))
                    property.SetValue(result, Parse(text, property.PropertyType));
            return result;
        }
    }
}
