/*
 * A block record with an int id, a free-text type and value, and an expiry time. Only
 * System.Text.Json names are declared here, with no DataContract attributes.
 */
using System;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.RegistrationRule
{
    public class RegistrationBlock
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }

        [JsonPropertyName("expires")]
        public DateTime Expires { get; set; }
    }
}
