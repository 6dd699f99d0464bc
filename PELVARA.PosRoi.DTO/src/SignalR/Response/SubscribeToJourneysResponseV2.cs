/*
 * Pairs a JourneyIdentifier with its extended datagram as a journey subscription reply, using
 * camelCase names for both DataContract and System.Text.Json serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.SignalR.Response
{
    [DataContract]
    public class SubscribeToJourneysResponseV2
    {
        [DataMember(Name = "identifier")]
        [JsonPropertyName("identifier")]
        public JourneyIdentifier Identifier { get; set; }

        [DataMember(Name = "journey")]
        [JsonPropertyName("journey")]
        public JourneyDatagramExtended Journey { get; set; }
    }
}
