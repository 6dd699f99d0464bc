/*
 * Pairs one FavoriteInfoRequestV4 with the JourneyV5 list found for it and a BackendError slot;
 * nothing here enforces which of the two is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Error;

namespace PELVARA.Api.DTO.Journey
{
  [DataContract]
  public class FavoriteInfoRequestWithJourneysV4
  {
    [DataMember(Name = "favoriteInfoRequest")]
    [JsonPropertyName("favoriteInfoRequest")]
    public FavoriteInfoRequestV4 FavoriteInfoRequest { get; set; }

    [DataMember(Name = "error")]
    [JsonPropertyName("error")]
    public BackendError Error { get; set; }

    [DataMember(Name = "journeys")]
    [JsonPropertyName("journeys")]
    public IList<JourneyV5> Journeys { get; set; }
  }
}
