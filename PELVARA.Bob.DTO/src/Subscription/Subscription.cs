/*
 * Describes one subscription: its correlation id, payment method, state, amount, a set of dates,
 * product category, the customer's card, and the zones and travellers it covers. Every field is
 * bound to one JSON name for both DataContractSerializer and System.Text.Json. No field carries
 * validation, so the class is only a data carrier.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.CreditCard;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class Subscription : BaseActivityResponse
    {
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        [DataMember(Name = "paymethod")]
        [JsonPropertyName("paymethod")]
        public Paymethod Paymethod { get; set; }

        [DataMember(Name = "customerEmail")]
        [JsonPropertyName("customerEmail")]
        public string CustomerEmail { get; set; }

        [DataMember(Name = "state")]
        [JsonPropertyName("state")]
        public SubscriptionState State { get; set; }

        /// <summary>
        /// Serialized as "amount100", whereas InitiateSubscriptionCreationRequest puts its
        /// Amount100 on the wire as "amount".
        /// </summary>
        [DataMember(Name = "amount100")]
        [JsonPropertyName("amount100")]
        public int Amount100 { get; set; }

        [DataMember(Name = "validityInSeconds")]
        [JsonPropertyName("validityInSeconds")]
        public int ValidityInSeconds { get; set; }

        [DataMember(Name = "created")]
        [JsonPropertyName("created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "plannedStartOfValidity")]
        [JsonPropertyName("plannedStartOfValidity")]
        public DateTime PlannedStartOfValidity { get; set; }

        /// <summary>
        /// ExpireDate is a plain DateTime, so a subscription without one shows DateTime.MinValue.
        /// EndDate below is nullable and can be null.
        /// </summary>
        [DataMember(Name = "expireDate")]
        [JsonPropertyName("expireDate")]
        public DateTime ExpireDate { get; set; }

        [DataMember(Name = "nextScheduledOrderDate")]
        [JsonPropertyName("nextScheduledOrderDate")]
        public DateTime NextScheduledOrderDate { get; set; }

        [DataMember(Name = "endDate")]
        [JsonPropertyName("endDate")]
        public DateTime? EndDate { get; set; }

        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }

        [DataMember(Name = "customerCreditCard")]
        [JsonPropertyName("customerCreditCard")]
        public CustomerCreditCard CustomerCreditCard { get; set; }

        /// <summary>
        /// Nothing here initialises Zones or Travellers, so each stays null until it is set or is
        /// deserialized from a field that is present.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public List<ZonePresentationV2> Zones { get; set; }

        [DataMember(Name = "travellers")]
        [JsonPropertyName("travellers")]
        public List<TravellerPresentationV2> Travellers { get; set; }
    }
}
