/*
 * Base for responses that report activity details. Derived responses such as AddAdminUserResponse
 * inherit the items and changedItems lists and add their own fields. Either list is null when not
 * set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class BaseActivityResponse
    {
        [DataMember(Name = "items")]
        [JsonPropertyName("items")]
        public List<ActivityResponseItem> Items { get; set; }

        [DataMember(Name = "changedItems")]
        [JsonPropertyName("changedItems")]
        public List<ActivityResponseChangedItem> ChangedItems { get; set; }
    }
}
