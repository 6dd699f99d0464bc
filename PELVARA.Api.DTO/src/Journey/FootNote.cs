/*
 * A footnote's index and text; the bare DataMember takes each property's own name, matching the
 * Pascal-case JSON keys.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated. Use Note insted")]
  [DataContract]
  public class FootNote
  {
    [DataMember]
    [JsonPropertyName("Index")]
    public string Index { get; set; }

    [DataMember]
    [JsonPropertyName("Text")]
    public string Text { get; set; }
  }
}
