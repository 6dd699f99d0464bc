/*
 * Serializable record of an action on a ticket. It links an integer action code to a ticket id and
 * optionally to a ticketing event id, with created and updated timestamps.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
  [DataContract]
  public class TicketingEventAction
  {
    [DataMember(Name = "id"), JsonPropertyName("id")]
    public int Id { get; set; }

    [Identifier]
    [DataMember(Name = "ticketId"), JsonPropertyName("ticketId")]
    public string TicketId { get; set; }

    /// <summary>
    /// The action is a raw int with no enum applied, so its meaning is left to whoever reads it.
    /// </summary>
    [DataMember(Name = "action"), JsonPropertyName("action")]
    public int Action { get; set; }

    /// <summary>
    /// TicketingEventId is nullable, so an action can be recorded with no linked ticketing event.
    /// </summary>
    [DataMember(Name = "ticketingEventId"), JsonPropertyName("ticketingEventId")]
    public int? TicketingEventId { get; set; }

    [DataMember(Name = "created"), JsonPropertyName("created")]
    public DateTime Created { get; set; }

    [DataMember(Name = "updated"), JsonPropertyName("updated")]
    public DateTime Updated { get; set; }
  }
}
