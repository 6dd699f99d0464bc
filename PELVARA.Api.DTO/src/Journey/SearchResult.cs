/*
 * Wraps a journey search reply: a numeric response code, a message, origin and destination names,
 * and the journeys grouped by date. Both serializers use the same PascalCase names; the class is
 * marked Obsolete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class SearchResult
    {
        /// <summary>
        /// Starting with an empty list lets callers add groups without a null check.
        /// DataContractSerializer skips this constructor when reading, so with that serializer the
        /// list can still be null.
        /// </summary>
        public SearchResult()
        {
            this.JourneysByDate = new List<JourneysByDate>();
        }

        [DataMember]
        [JsonPropertyName("ResponseCode")]
        public int ResponseCode { get; set; }

        [DataMember]
        [JsonPropertyName("Message")]
        public string Message { get; set; }

        [DataMember]
        [JsonPropertyName("JourneysByDate")]
        public List<JourneysByDate> JourneysByDate { get; set; }

        [DataMember]
        [JsonPropertyName("From")]
        public string From { get; set; }

        [DataMember]
        [JsonPropertyName("To")]
        public string To { get; set; }
    }
}
