/*
 * Wraps several FavoriteInfoRequest items under favoriteInfoRequests, as a concrete List rather
 * than an IList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class FavoriteInfoRequestWrapper
  {
    [DataMember(Name = "favoriteInfoRequests")]
    [JsonPropertyName("favoriteInfoRequests")]
    public List<FavoriteInfoRequest> FavoriteInfoRequests { get; set; }
  }
}
