/*
 * Holds one key and string value pair, the unchanged counterpart of ActivityResponseChangedItem,
 * used in BaseActivityResponse.Items and ActivityLog.ResponseValues.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class ActivityResponseItem
    {
        [DataMember(Name = "key")]
        [JsonPropertyName("key")]
        public string Key { get; set; }

        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
