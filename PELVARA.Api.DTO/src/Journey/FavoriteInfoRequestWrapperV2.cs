/*
 * Wraps several FavoriteInfoRequestV2 items under the key favoriteInfoRequests so they travel in
 * one body.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class FavoriteInfoRequestWrapperV2
  {
    [DataMember(Name = "favoriteInfoRequests")]
    [JsonPropertyName("favoriteInfoRequests")]
    public IList<FavoriteInfoRequestV2> FavoriteInfoRequests { get; set; }
  }
}
