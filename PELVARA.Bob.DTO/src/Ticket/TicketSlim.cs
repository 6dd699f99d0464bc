/*
 * Gives a compact view of a ticket: its bob id, operator, category, price, validity length,
 * blacklist flag, and zone, traveller and addon lists. It also lists each activation with its
 * validity window and counter. TicketActivation, declared alongside, is the element type of the
 * activations list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketSlim
    {
        [DataMember(Name = "bobTicketId")]
        [JsonPropertyName("bobTicketId")]
        public string BobTicketId { get; set; } = null!;
        
        [DataMember(Name = "operatorId")]
        [JsonPropertyName("operatorId")]
        public int OperatorId { get; set; }
        
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public TicketProductCategoryV2 ProductCategory { get; set; } = null!;
        
        [DataMember(Name = "price100")]
        [JsonPropertyName("price100")]
        public int Price100 { get; set; }
        
        /// <summary>
        /// The validity length is a plain count of seconds in an int; for example, one day is
        /// 86400.
        /// </summary>
        [DataMember(Name = "validityPeriodInSeconds")]
        [JsonPropertyName("validityPeriodInSeconds")]
        public int ValidityPeriodInSeconds { get; set; }

        [DataMember(Name = "isBlacklisted")]
        [JsonPropertyName("isBlacklisted")]
        public bool IsBlacklisted { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zones.ZonePresentationV2> Zones { get; set; } = null!;

        [DataMember(Name = "travellers")]
        [JsonPropertyName("travellers")]
        public IList<TravellerPresentationV2> Travellers { get; set; } = null!;
        
        [DataMember(Name = "addons")]
        [JsonPropertyName("addons")]
        public IList<TicketAddon> Addons { get; set; } = null!;
        
        /// <summary>
        /// The activations list and numberOfActivations are set independently, and nothing here
        /// keeps the count equal to the list length.
        /// </summary>
        [DataMember(Name = "activations")]
        [JsonPropertyName("activations")]
        public IList<TicketActivation> Activations { get; set; } = null!;
        
        [DataMember(Name = "numberOfActivations")]
        [JsonPropertyName("numberOfActivations")]
        public int NumberOfActivations { get; set; }
    }

    [DataContract]
    public class TicketActivation
    {
        /// <summary>
        /// Time is kept apart from the validity start and end. All three are DateTime without an
        /// offset, and a missing key leaves DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "time")]
        [JsonPropertyName("time")]
        public DateTime Time { get; set; }
        
        [DataMember(Name = "startOfValidity")]
        [JsonPropertyName("startOfValidity")]
        public DateTime StartOfValidity { get; set; }
        
        [DataMember(Name = "endOfValidity")]
        [JsonPropertyName("endOfValidity")]
        public DateTime EndOfValidity { get; set; }
        
        [DataMember(Name = "counter")]
        [JsonPropertyName("counter")]
        public int Counter { get; set; }
    }
}
