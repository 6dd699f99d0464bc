/*
 * Reads and writes DateTime values as JSON strings for System.Text.Json.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PELVARA.App.Portable.Converter
{
    public class DateTimeConverter: JsonConverter<DateTime>
    {
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Parsing uses DateTime.Parse with the current culture, so the input must be in a
            // format that culture accepts.
            return DateTime.Parse(reader.GetString());
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            // The value is shifted to UTC and written without fractional seconds, so 12:30:45.9
            // UTC is written as 12:30:45Z.
            writer.WriteStringValue(value.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"));
        }
    }
}
