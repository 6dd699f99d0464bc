/*
 * Paged result for a fraud event listing. It echoes the Take and Page values, gives a Count and
 * the time of the oldest entry, and holds the aggregated fraud events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
  [DataContract]
  public class ListFraudEventsResponse
  {
    [DataMember(Name = "take"), JsonPropertyName("take")]
    public int Take { get; set; }

    [DataMember(Name = "page"), JsonPropertyName("page")]
    public int Page { get; set; }

    [DataMember(Name = "count"), JsonPropertyName("count")]
    public int Count { get; set; }

    /// <summary>
    /// OldestEntry is nullable, so the response can omit it.
    /// </summary>
    [DataMember(Name = "oldestEntry"), JsonPropertyName("oldestEntry")]
    public DateTime? OldestEntry { get; set; }

    /// <summary>
    /// The property AggregatedFraudEvents is written under the wire name "events", so serialized
    /// payloads use that key.
    /// </summary>
    [DataMember(Name = "events"), JsonPropertyName("events")]
    public IEnumerable<AggregatedFraudEventsResponse> AggregatedFraudEvents { get; set; }
  }
}
