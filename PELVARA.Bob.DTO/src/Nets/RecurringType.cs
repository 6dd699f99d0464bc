/*
 * Serialized to JSON by member name, such as "S", not by number.
 */
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum RecurringType
    {
        S = 1,
        R = 2,
        M = 3
    }
}
