/*
 * Returns a line number with the extended datagrams for that line's journeys. The list can be null
 * or empty, and names are camelCase for both DataContract and System.Text.Json.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.SignalR.Response
{
    [DataContract]
    public class SubscribeToLinesResponse
    {
        /// <summary>
        /// Line number.
        /// </summary>
        [DataMember(Name = "lineNo")]
        [JsonPropertyName("lineNo")]
        public int LineNo { get; set; }

        [DataMember(Name = "journeys")]
        [JsonPropertyName("journeys")]
        public List<JourneyDatagramExtended> Journeys { get; set; }
    }
}
