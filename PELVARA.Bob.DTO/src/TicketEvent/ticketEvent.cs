/*
 * Contracts for reading ticket events. One request picks events by ticket order id and the other
 * by ticket purchase id; each also carries a customer user id. The response returns a list of
 * TicketEvent records. Each TicketEvent describes one event with trip, stop, line, time, status
 * and an optional GeoPos position. GeoPos keeps every coordinate nullable, so any part of a
 * position can be missing. The request classes meet IWithCustomerUserId, and the first also
 * IWithTicketOrderId, through properties with the same names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.TicketEvent
{
    [DataContract]
    public class GeoPos
    {
        /// <summary>
        /// Sets all three coordinates. Its parameter names latitude and longitude do not match the
        /// properties Lat and Long, so System.Text.Json could not bind this constructor by name.
        /// </summary>
        public GeoPos(double? latitude, double? longitude, double? alt)
        {
            this.Lat = latitude;
            this.Long = longitude;
            this.Alt = alt;
        }

        /// <summary>
        /// System.Text.Json uses this public parameterless constructor and then fills the
        /// properties through their setters. DataContractSerializer creates the object without
        /// calling a constructor.
        /// </summary>
        public GeoPos()
        {
        }

        [DataMember(Name = "lat"), System.Text.Json.Serialization.JsonPropertyName("lat")]
        public double? Lat { get; set; }

        [DataMember(Name = "long"), System.Text.Json.Serialization.JsonPropertyName("long")]
        public double? Long { get; set; }

        [DataMember(Name = "alt"), System.Text.Json.Serialization.JsonPropertyName("alt")]
        public double? Alt { get; set; }
    }

    [DataContract]
    public class GetTicketEventsByTicketIdRequest : IWithCustomerUserId, IWithTicketOrderId
    {
        [Identifier]
        [DataMember(Name = "ticketOrderId"), System.Text.Json.Serialization.JsonPropertyName("ticketOrderId")]
        public int TicketOrderId { get; set; }

        [Identifier]
        [DataMember(Name = "customerUserId"), System.Text.Json.Serialization.JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }

    /// <summary>
    /// Selects by TicketPurchaseId instead of TicketOrderId and therefore does not implement
    /// IWithTicketOrderId, unlike the first request.
    /// </summary>
    [DataContract]
    public class GetTicketEventsByTicketIdRequestV2 : IWithCustomerUserId
    {
        [Identifier]
        [DataMember(Name = "ticketPurchaseId"), System.Text.Json.Serialization.JsonPropertyName("ticketPurchaseId")]
        public int TicketPurchaseId { get; set; }

        [Identifier]
        [DataMember(Name = "customerUserId"), System.Text.Json.Serialization.JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }

    [DataContract]
    public class GetTicketEventsByTicketIdResponse : BaseActivityResponse
    {
        [DataMember(Name = "ticketEvents"), System.Text.Json.Serialization.JsonPropertyName("ticketEvents")]
        public IList<TicketEvent> TicketEvents { get; set; }        
    }

    [DataContract]
    public class TicketEvent
    {
        /// <summary>
        /// The event id is a string, while the ids in the request types are ints.
        /// </summary>
        [DataMember(Name = "id"), System.Text.Json.Serialization.JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "tripGid"), System.Text.Json.Serialization.JsonPropertyName("tripGid")]
        public string TripGid { get; set; }

        /// <summary>
        /// TripNo, BlockNo, StopAreaId and NextStopAreaId are non-nullable ints, so an absent key
        /// reads as 0.
        /// </summary>
        [DataMember(Name = "tripNo"), System.Text.Json.Serialization.JsonPropertyName("tripNo")]
        public int TripNo { get; set; }

        [DataMember(Name = "blockNo"), System.Text.Json.Serialization.JsonPropertyName("blockNo")]
        public int BlockNo { get; set; }

        [DataMember(Name = "validatorId"), System.Text.Json.Serialization.JsonPropertyName("validatorId")]
        public string ValidatorId { get; set; }

        [DataMember(Name = "stopAreaId"), System.Text.Json.Serialization.JsonPropertyName("stopAreaId")]
        public int StopAreaId { get; set; }
        
        [DataMember(Name = "stopArea"), System.Text.Json.Serialization.JsonPropertyName("stopArea")]
        public string StopArea { get; set; }

        [DataMember(Name = "nextStopAreaId"), System.Text.Json.Serialization.JsonPropertyName("nextStopAreaId")]
        public int NextStopAreaId { get; set; }
        
        [DataMember(Name = "nextStopArea"), System.Text.Json.Serialization.JsonPropertyName("nextStopArea")]
        public string NextStopArea { get; set; }
        
        [DataMember(Name = "line"), System.Text.Json.Serialization.JsonPropertyName("line")]
        public string Line { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the offset that was sent, so Created, ScheduledStart and
        /// ScheduledEnd compare correctly across time zones.
        /// </summary>
        [DataMember(Name = "created"), System.Text.Json.Serialization.JsonPropertyName("created")]
        public DateTimeOffset Created { get; set; }

        [DataMember(Name = "scheduledStart"), System.Text.Json.Serialization.JsonPropertyName("scheduledStart")]
        public DateTimeOffset ScheduledStart { get; set; }

        [DataMember(Name = "scheduledEnd"), System.Text.Json.Serialization.JsonPropertyName("scheduledEnd")]
        public DateTimeOffset ScheduledEnd { get; set; }

        /// <summary>
        /// Declared as long, so values beyond the int range round-trip without overflow.
        /// </summary>
        [DataMember(Name = "journeyId"), System.Text.Json.Serialization.JsonPropertyName("journeyId")]
        public long JourneyId { get; set; }

        [DataMember(Name = "from"), System.Text.Json.Serialization.JsonPropertyName("from")]
        public string From { get; set; }
        
        [DataMember(Name = "to"), System.Text.Json.Serialization.JsonPropertyName("to")]
        public string To { get; set; }
        
        /// <summary>
        /// The property EventType is written as "type". The JSON key does not follow the property
        /// name, so renaming either side alone breaks the match.
        /// </summary>
        [DataMember(Name = "type"), System.Text.Json.Serialization.JsonPropertyName("type")]
        public string EventType { get; set; }

        [DataMember(Name = "status"), System.Text.Json.Serialization.JsonPropertyName("status")]
        public TicketEventStatus Status { get; set; }             // Status of the event

        [DataMember(Name = "zone"), System.Text.Json.Serialization.JsonPropertyName("zone")]
        public string Zone { get; set; }

        /// <summary>
        /// May be null when "geoPos" is absent, and its own coordinates are nullable too, so
        /// readers must check both levels.
        /// </summary>
        [DataMember(Name = "geoPos"), System.Text.Json.Serialization.JsonPropertyName("geoPos")]
        public GeoPos GeoPos { get; set; }

    }
}
