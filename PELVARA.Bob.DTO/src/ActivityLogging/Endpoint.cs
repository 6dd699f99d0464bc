/*
 * Describes the endpoint an ActivityLog entry refers to by a numeric id, its url and a readable
 * label in friendlyString. It is nested whole inside each log entry.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class Endpoint
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "url")]
        [JsonPropertyName("url")]
        public string Url { get; set; }

        [DataMember(Name = "friendlyString")]
        [JsonPropertyName("friendlyString")]
        public string FriendlyString { get; set; }
    }
}
