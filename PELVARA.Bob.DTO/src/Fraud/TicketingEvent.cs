/*
 * Serializable record of one ticketing event. It says who (user, phone, ticket and device), where
 * (service, stop area, zone, transport type and coordinates) and when (event time and issue time).
 * It also carries an inspection message, the fare definitions and the nested action object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.TicketEvent;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Fraud
{
  /// <summary>
  /// Together with the Obsolete attribute below, any use of this type raises a compiler warning.
  /// </summary>
  [DataContract]
  [Obsolete]
  public class TicketingEvent
  {
    [DataMember(Name = "id"), JsonPropertyName("id")]
    public int Id { get; set; }

    [Identifier]
    [DataMember(Name = "userId"), JsonPropertyName("userId")]
    public int? UserId { get; set; }

    /// <summary>
    /// The wire key for this property is "serPhoneNumber", so a payload must use exactly that key
    /// to fill it.
    /// </summary>
    [DataMember(Name = "serPhoneNumber"), JsonPropertyName("serPhoneNumber")]
    public string UserPhoneNumber { get; set; }

    [Identifier]
    [DataMember(Name = "ticketId"), JsonPropertyName("ticketId")]
    public string TicketId { get; set;  }

    [DataMember(Name = "deviceId"), JsonPropertyName("deviceId")]
    public string DeviceId { get; set; }

    [DataMember(Name = "serviceId"), JsonPropertyName("serviceId")]
    public string ServiceId { get; set; }

    [DataMember(Name = "stopAreaId"), JsonPropertyName("stopAreaId")]
    public int StopAreaId { get; set; }

    [DataMember(Name = "stopAreaName"), JsonPropertyName("stopAreaName")]
    public string StopAreaName { get; set; }

    [DataMember(Name = "zoneId"), JsonPropertyName("zoneId")]
    public string ZoneId { get; set; }

    [DataMember(Name = "transportType"), JsonPropertyName("transportType")]
    public string TransportType { get; set; }

    [DataMember(Name = "ticketEventInspectMessage"), JsonPropertyName("ticketEventInspectMessage")]
    public string TicketEventInspectMessage { get; set; }

    [DataMember(Name = "timeUtc"), JsonPropertyName("timeUtc")]
    public DateTime TimeUTC { get; set; }

    /// <summary>
    /// Latitude and longitude are nullable decimals, so a missing position stays null instead of
    /// reading as zero.
    /// </summary>
    [DataMember(Name = "latitude"), JsonPropertyName("latitude")]
    public decimal? Latitude { get; set; }

    [DataMember(Name = "longitude"), JsonPropertyName("longitude")]
    public decimal? Longitude { get; set; }

    /// <summary>
    /// TimeOfIssue is nullable here but non-nullable in FraudEvent, so copying it across needs a
    /// null check.
    /// </summary>
    [DataMember(Name = "timeOfIssue"), JsonPropertyName("timeOfIssue")]
    public DateTime? TimeOfIssue { get; set; }

    [DataMember(Name = "fareDefinitions"), JsonPropertyName("fareDefinitions")]
    public IEnumerable<FareDefinition> FareDefinitions { get; set; }

    /// <summary>
    /// This holds a full TicketingEventAction object, whereas FraudEvent keeps only an int action
    /// code.
    /// </summary>
    [DataMember(Name = "ticketingEventAction"), JsonPropertyName("ticketingEventAction")]
    public TicketingEventAction TicketingEventAction { get; set; }
  }
}
