/*
 * Groups OldJourney entries under a date held as a string, so its format is whatever the sender
 * writes; the constructor starts the Journeys list empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
  [Obsolete("This has been deprecated.")]
  [DataContract]
  public class JourneysByDate
  {
    public JourneysByDate()
    {
      Journeys = new List<OldJourney>();
    }

    [DataMember(Name = "Date")]
    [JsonPropertyName("Date")]
    public string Date { get; set; }

    [DataMember(Name = "Journeys")]
    [JsonPropertyName("Journeys")]
    public List<OldJourney> Journeys { get; set; }
  }
}
