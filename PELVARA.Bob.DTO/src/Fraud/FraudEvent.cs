/*
 * Serializable record of a fraud event tied to one ticket and, optionally, one user. It carries
 * the ticketing event id, status and action as plain integers, along with a hit count, the issue
 * time and the fare definitions involved. Every property has the same wire name under both
 * DataContract serialization and System.Text.Json, so the two serializers agree on field names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Fraud
{
  [DataContract]
  public class FraudEvent
  {
    [DataMember(Name = "id"), JsonPropertyName("id")]
    public Guid Id { get; set; }

    /// <summary>
    /// UserId is nullable, so an event can be stored and serialized with no user attached.
    /// </summary>
    [Identifier]
    [DataMember(Name = "userId"), JsonPropertyName("userId")]
    public int? UserId { get; set; }

    [DataMember(Name = "userPhoneNumber"), JsonPropertyName("userPhoneNumber")]
    public string UserPhoneNumber { get; set; }

    [DataMember(Name = "actionId"), JsonPropertyName("actionId")]
    public int ActionId { get; set; }

    [DataMember(Name = "ticketingEventId"), JsonPropertyName("ticketingEventId")]
    public int TicketingEventId { get; set; }

    /// <summary>
    /// Status and action are raw ints here, while FraudEventResponse exposes the status as the
    /// TicketEventStatus enum, so mapping between the two types needs an explicit conversion.
    /// </summary>
    [DataMember(Name = "ticketingEventStatus"), JsonPropertyName("ticketingEventStatus")]
    public int TicketingEventStatus { get; set; }

    [DataMember(Name = "ticketingEventAction"), JsonPropertyName("ticketingEventAction")]
    public int TicketingEventAction { get; set; }

    [Identifier]
    [DataMember(Name = "ticketId"), JsonPropertyName("ticketId")]
    public string TicketId { get; set; }

    [DataMember(Name = "updated"), JsonPropertyName("updated")]
    public DateTime Updated { get; set; }

    [DataMember(Name = "totalTicketHits"), JsonPropertyName("totalTicketHits")]
    public int TotalTicketHits { get; set; }

    [DataMember(Name = "timeOfIssue"), JsonPropertyName("timeOfIssue")]
    public DateTime TimeOfIssue { get; set; }

    /// <summary>
    /// FareDefinitions is an IEnumerable and may be null after deserialization if the key is
    /// absent, so callers should check before enumerating.
    /// </summary>
    [DataMember(Name = "fareDefinitions"), JsonPropertyName("fareDefinitions")]
    public IEnumerable<FareDefinition> FareDefinitions { get; set; }
  }
}
