/*
 * Records one changed field as a key with its old and new value, both kept as strings whatever the
 * field's real type. Lists of it appear in BaseActivityResponse.ChangedItems and
 * ActivityLog.ResponseChangedValues.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class ActivityResponseChangedItem
    {
        [DataMember(Name = "key")]
        [JsonPropertyName("key")]
        public string Key { get; set; }

        [DataMember(Name = "oldValue")]
        [JsonPropertyName("oldValue")]
        public string OldValue { get; set; }

        [DataMember(Name = "newValue")]
        [JsonPropertyName("newValue")]
        public string NewValue { get; set; }
    }
}
