/*
 * Handles nullable DateTime values as JSON strings, reading with DateTime.Parse and writing UTC
 * timestamps with whole seconds.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PELVARA.App.Portable.Converter
{
    public class OptionalDateTimeConverter : JsonConverter<DateTime?>
    {
        public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            try
            {
                var s= reader.GetString();
                // A JSON null gives a null string and so a null result.
                return s==null ? null : DateTime.Parse(s);
            }
            catch (InvalidOperationException)
            {
                // GetString throws InvalidOperationException for tokens that are not strings, such
                // as numbers, and these read as null. A FormatException from DateTime.Parse is not
                // caught here.
                return null;
            }

        }

        public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
        {
            // When the value is null, this method writes nothing.
            if (value.HasValue)
                writer.WriteStringValue(value?.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"));
        }
    }
}
