/*
 * Holds the origin and destination stop points used in a search, each a StopPointV3 under
 * fromUsedInSearch and toUsedInSearch.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [DataContract]
  public class JourneyRequest
  {
    [DataMember(Name = "fromUsedInSearch")]
    [JsonPropertyName("fromUsedInSearch")]
    public StopPointV3 FromUsedInSearch { get; set; }

    [DataMember(Name = "toUsedInSearch")]
    [JsonPropertyName("toUsedInSearch")]
    public StopPointV3 ToUsedInSearch { get; set; }
  }
}
