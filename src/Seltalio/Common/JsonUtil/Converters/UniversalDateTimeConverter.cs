using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Seltalio.Common.JsonUtil.Converters
{
    /// <summary>
    /// Writes dates in universal time (ISO 8601) and reads them back as universal time, so that data
    /// means the same moment on every device whatever its time zone.
    /// </summary>
    public class UniversalDateTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTimeOffset);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            DateTime utc = value is DateTimeOffset ? ((DateTimeOffset)value).UtcDateTime : ((DateTime)value).ToUniversalTime();
            writer.WriteValue(utc.ToString("o", CultureInfo.InvariantCulture));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            DateTime utc = reader.Value is DateTime
                ? ((DateTime)reader.Value).ToUniversalTime()
                : DateTime.Parse((string)reader.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            return objectType == typeof(DateTimeOffset) ? (object)new DateTimeOffset(utc) : utc;
        }
    }
}
