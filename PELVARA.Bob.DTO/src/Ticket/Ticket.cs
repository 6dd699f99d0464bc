/*
 * Describes one issued ticket in full: owner ids, order and ticket status, price and credited
 * amount, validity times and zones. It also holds payment identifiers, presentation data,
 * travellers counted per operator and category, and per-operator ticket info. The class is marked
 * Obsolete. TicketEssentials repeats its ticketId and mtb keys, while TicketPresentation and
 * TicketInfo supply the nested presentation and info data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Product;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [Obsolete]
    [DataContract]
    public class Ticket
    {
        [Identifier]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int? UserId { get; set; }

        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string? DeviceId { get; set; }

        /// <summary>
        /// Status uses OrderStatus while State below uses TicketState. The two are set separately,
        /// and nothing here keeps them consistent.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public OrderStatus Status { get; set; }
        
        [Identifier]
        [DataMember(Name = "ticketId")]
        [JsonPropertyName("ticketId")]
        public string? TicketId { get; set; }
        
        [DataMember(Name = "mtb")]
        [JsonPropertyName("mtb")]
        public string? Mtb { get; set; }

        [Identifier]
        [DataMember(Name = "orderId")]
        [JsonPropertyName("orderId")]
        public int OrderId { get; set; }

        /// <summary>
        /// The time fields are DateTime, not DateTimeOffset, so no UTC offset travels with them. A
        /// missing key leaves DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "created")]
        [JsonPropertyName("created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "price")]
        [JsonPropertyName("price")]
        public int Price { get; set; }

        [DataMember(Name = "validFromDateTime")]
        [JsonPropertyName("validFromDateTime")]
        public DateTime ValidFromDateTime { get; set; }

        [DataMember(Name = "validFromTimeOfIssueSeconds")]
        [JsonPropertyName("validFromTimeOfIssueSeconds")]
        public int ValidFromTimeOfIssueSeconds { get; set; }

        /// <summary>
        /// The null! defaults on the collections only silence nullable warnings. A payload without
        /// the key leaves them null, so readers should check before iterating.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; } = null!;
        
        [DataMember(Name = "state")]
        [JsonPropertyName("state")]
        public TicketState State { get; set; }

        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }
        
        [DataMember(Name = "netsTransactionID")]
        [JsonPropertyName("netsTransactionID")]
        public string? NetsTransactionID { get; set; }
        
        [DataMember(Name = "swishId")]
        [JsonPropertyName("swishId")]
        public string? SwishId { get; set; }
        
        /// <summary>
        /// The wire key "paymethodValue" differs from the property name, as do "creditedAmount" and
        /// "ticketPresentation" below. Renaming such a property keeps the payload the same, but
        /// changing the key breaks clients.
        /// </summary>
        [DataMember(Name = "paymethodValue")]
        [JsonPropertyName("paymethodValue")]
        public PaymethodCategory PaymethodCategory { get; set; }
        
        [DataMember(Name = "creditedAmount")]
        [JsonPropertyName("creditedAmount")]
        public int CreditedAmount100 { get; set; }

        [DataMember(Name = "timeOfIssue")]
        [JsonPropertyName("timeOfIssue")]
        public DateTime TimeOfIssue { get; set; }
        
        [DataMember(Name = "issuerSignatureExpire")]
        [JsonPropertyName("issuerSignatureExpire")]
        public DateTime? IssuerSignatureExpire { get; set; }

        [DataMember(Name = "ticketPresentation")]
        [JsonPropertyName("ticketPresentation")]
        public TicketPresentation? Presentation { get; set; }

        /// <summary>
        /// Nested map from operator to traveller category to count. For example, one operator
        /// carrying two travellers of one category and one of another gives one outer key whose
        /// inner map holds 2 and 1.
        /// </summary>
        [DataMember(Name = "travellersPerOperator")]
        [JsonPropertyName("travellersPerOperator")]
        public Dictionary<ProductDefinitions.Operator, Dictionary<TravellerCategory, int>> TravellersPerOperator { get; set; } = null!;

        [DataMember(Name = "ticketInfoList")]
        [JsonPropertyName("ticketInfoList")]
        public IList<TicketInfo> TicketInfoList { get; set; } = null!;
        
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }        

        /// <summary>
        /// This is a plain int rather than an enum, so any value deserializes without a range
        /// check.
        /// </summary>
        [DataMember(Name = "ticketEventAction")]
        [JsonPropertyName("ticketEventAction")]
        public int TicketEventAction { get; set; }
    }
}
