/*
 * Wraps several FavoriteInfoRequestV4 items under favoriteInfoRequests, sent as one body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [DataContract]
  public class FavoriteInfoRequestWrapperV4
  {
    [DataMember(Name = "favoriteInfoRequests")]
    [JsonPropertyName("favoriteInfoRequests")]
    public IList<FavoriteInfoRequestV4> FavoriteInfoRequests { get; set; }
  }
}
