/*
 * Describes one voucher ticket batch for display: identity, ordering company and address,
 * reference details, ticket count, validity window, activation limits, and product details already
 * rendered as strings such as zone names, product and addon text. Several members carry
 * [Obsolete], which raises compiler warnings on use but does not stop either serializer from
 * writing them. Because the class is a DataContract, DataContractSerializer writes only DataMember
 * properties and so skips ProductCategoryValue and TravellerCategoryValue. System.Text.Json
 * ignores those data-contract attributes and writes every public property, using JsonPropertyName
 * where it is present.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.VoucherTicket
{

    [DataContract]
    public class VoucherTicketBatchSummary
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// A second, 64-bit identifier sent alongside Id; the two are independent properties and
        /// nothing here derives one from the other.
        /// </summary>
        [DataMember(Name = "obfuscatedId")]
        [JsonPropertyName("obfuscatedId")]
        public long ObfuscatedId { get; set; }

        [DataMember(Name = "company")]
        [JsonPropertyName("company")]
        public string Company { get; set; }

        [DataMember(Name = "department")]
        [JsonPropertyName("department")]
        public string Department { get; set; }

        [DataMember(Name = "orgNo")]
        [JsonPropertyName("orgNo")]
        public string OrgNo { get; set; }

        [DataMember(Name = "address")]
        [JsonPropertyName("address")]
        public string Address { get; set; }

        [DataMember(Name = "postalCode")]
        [JsonPropertyName("postalCode")]
        public string PostalCode { get; set; }

        [DataMember(Name = "city")]
        [JsonPropertyName("city")]
        public string City { get; set; }

        [DataMember(Name = "referenceNumber")]
        [JsonPropertyName("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "referencePersonName")]
        [JsonPropertyName("referencePersonName")]
        public string ReferencePersonName { get; set; }

        [DataMember(Name = "contactPersonEmail")]
        [JsonPropertyName("contactPersonEmail")]
        public string ContactPersonEmail { get; set; }

        [DataMember(Name = "ticketCount")]
        [JsonPropertyName("ticketCount")]
        public int TicketCount { get; set; }

        /// <summary>
        /// ValidFrom and ValidTo are non-nullable, so an absent value deserializes as
        /// DateTime.MinValue rather than null; ActivatesOn below is the only date in this class
        /// that can be null.
        /// </summary>
        [DataMember(Name = "validFrom")]
        [JsonPropertyName("validFrom")]
        public DateTime ValidFrom { get; set; }

        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public DateTime ValidTo { get; set; }

        [DataMember(Name = "activatesOn")]
        [JsonPropertyName("activatesOn")]
        public DateTime? ActivatesOn { get; set; }

        [DataMember(Name = "voucherCodeBatchType")]
        [JsonPropertyName("voucherCodeBatchType")]
        public VoucherCodeBatchType VoucherCodeBatchType { get; set; }

        [DataMember(Name = "activationCode")]
        [JsonPropertyName("activationCode")]
        public string ActivationCode { get; set; }

        /// <summary>
        /// Null here means no value was given, which is distinct from 0; MaxActivationsPerDevice
        /// follows the same rule.
        /// </summary>
        [DataMember(Name = "maxActivations")]
        [JsonPropertyName("maxActivations")]
        public int? MaxActivations { get; set; }

        [DataMember(Name = "maxActivationsPerDevice")]
        [JsonPropertyName("maxActivationsPerDevice")]
        public int? MaxActivationsPerDevice { get; set; }

        /// <summary>
        /// OBSOLETE
        /// </summary>
        [Obsolete]
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        /// <summary>
        /// The wire name "zoneNames" differs from the C# name ZonesString, so JSON clients see
        /// zoneNames; this text field sits beside the obsolete Zones list and is not marked
        /// obsolete itself.
        /// </summary>
        [DataMember(Name = "zoneNames")]
        [JsonPropertyName("zoneNames")]
        public string ZonesString { get; set; }

        /// <summary>
        /// Serialized as "product" even though the property is named ProductName.
        /// </summary>
        [DataMember(Name = "product")]
        [JsonPropertyName("product")]
        public string ProductName { get; set; }

        [DataMember(Name = "paymentStatus")]
        [JsonPropertyName("paymentStatus")]
        public VoucherTicketBatchPaymentStatus PaymentStatus { get; set; }

        /// <summary>
        /// OBSOLETE PRODUCT
        /// </summary>
        [Obsolete]
        [DataMember(Name = "productCategoryId")]
        [JsonPropertyName("productCategoryId")]
        public ProductCategory ProductCategoryId { get; set; }

        /// <summary>
        /// OBSOLETE PRODUCT
        /// </summary>
        [Obsolete]
        [DataMember(Name = "travellerCategoryId")]
        [JsonPropertyName("travellerCategoryId")]
        public TravellerCategory TravellerCategoryId { get; set; }

        /// <summary>
        /// OBSOLETE PRODUCT
        /// </summary>
        [Obsolete]
        public int ProductCategoryValue { get; set; }

        /// <summary>
        /// OBSOLETE PRODUCT
        /// </summary>
        [Obsolete]
        public int TravellerCategoryValue { get; set; }
        
        /// <summary>
        /// OBSOLETE PRODUCT
        /// </summary>
        [Obsolete]
        [DataMember(Name = "productCategoryName")]
        [JsonPropertyName("productCategoryName")]
        public string ProductCategoryName { get; set; }

        /// <summary>
        /// Unlike the category fields around it, this name is not marked obsolete.
        /// </summary>
        [DataMember(Name = "travellerCategoryName")]
        [JsonPropertyName("travellerCategoryName")]
        public string TravellerCategoryName { get; set; }

        /// <summary>
        /// Text here, while VoucherTicketGenerateBatch and its V2 form carry lockedToGroup as int?,
        /// so the same JSON key holds different types across these classes.
        /// </summary>
        [DataMember(Name = "lockedToGroup")]
        [JsonPropertyName("lockedToGroup")]
        public string LockedToGroup { get; set; }

        /// <summary>
        /// Addons arrive as one prebuilt string rather than as a list.
        /// </summary>
        [DataMember(Name = "addonString")]
        [JsonPropertyName("addonString")]
        public string AddonString { get; set; }
    }
}
