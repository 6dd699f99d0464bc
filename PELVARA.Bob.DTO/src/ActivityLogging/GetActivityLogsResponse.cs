/*
 * Returns one page of ActivityLog entries together with a count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class GetActivityLogsResponse
    {
        [DataMember(Name = "activityLogs")]
        [JsonPropertyName("activityLogs")]
        public List<ActivityLog> ActivityLogs { get; set; }

        /// <summary>
        /// Set independently of ActivityLogs, so it can differ from ActivityLogs.Count. For
        /// example, it can read 57 while the list holds a page of 20.
        /// </summary>
        [DataMember(Name = "customerLogTotalCount")]
        [JsonPropertyName("customerLogTotalCount")]
        public int CustomerLogTotalCount { get; set; }
    }
}
