/*
 * Second form of the generate-batch request. It identifies the product by ProductId and gives
 * zones, operator, product category and traveller category as plain ints. It adds
 * per-traveller-category counts, an optional unit price and vat100 figure, and a list of addons.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    public class VoucherTicketGenerateBatchV2
    {
        [DataMember(Name = "companyId")]
        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }

        [DataMember(Name = "codeCount")]
        [JsonPropertyName("codeCount")]
        public int CodeCount { get; set; }

        [DataMember(Name = "validFrom")]
        [JsonPropertyName("validFrom")]
        public DateTime ValidFrom { get; set; }

        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public DateTime ValidTo { get; set; }

        [DataMember(Name = "activatesOn")]
        [JsonPropertyName("activatesOn")]
        public DateTime? ActivatesOn { get; set; }

        [DataMember(Name = "activationCode")]
        [JsonPropertyName("activationCode")]
        public string ActivationCode { get; set; }

        [DataMember(Name = "maxActivations")]
        [JsonPropertyName("maxActivations")]
        public int? MaxActivations { get; set; }

        [DataMember(Name = "maxActivationsPerDevice")]
        [JsonPropertyName("maxActivationsPerDevice")]
        public int? MaxActivationsPerDevice { get; set; }

        [DataMember(Name = "voucherCodeBatchType")]
        [JsonPropertyName("voucherCodeBatchType")]
        public VoucherCodeBatchType VoucherCodeBatchType { get; set; }

        [DataMember(Name = "productId")]
        [JsonPropertyName("productId")]
        public int ProductId { get; set; }

        /// <summary>
        /// Zones are int ids here, unlike the Zone objects in VoucherTicketGenerateBatch.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<int> Zones { get; set; }

        /// <summary>
        /// Has no naming attributes, so System.Text.Json uses the key "Travellers" unless a naming
        /// policy in the serializer options changes it.
        /// </summary>
        public IList<VoucherTicketTraveller> Travellers { get; set; }

        [DataMember(Name = "referenceNumber")]
        [JsonPropertyName("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "referencePersonName")]
        [JsonPropertyName("referencePersonName")]
        public string ReferencePersonName { get; set; }

        [DataMember(Name = "lockedToGroup")]
        [JsonPropertyName("lockedToGroup")]
        public int? LockedToGroup { get; set; }

        /// <summary>
        /// Operator, product category and traveller category travel as raw ints rather than the
        /// typed values used in VoucherTicketGenerateBatch.
        /// </summary>
        [DataMember(Name = "operatorValue")]
        [JsonPropertyName("operatorValue")]
        public int OperatorValue { get; set; }

        [DataMember(Name = "productCategoryValue")]
        [JsonPropertyName("productCategoryValue")]
        public int ProductCategoryValue { get; set; }
        
        [DataMember(Name = "travellerCategoryValue")]
        [JsonPropertyName("travellerCategoryValue")]
        public int TravellerCategoryValue { get; set; }

        /// <summary>
        /// UnitPrice and Vat100 are nullable ints; null means not supplied, and this type defines
        /// no unit or scale for them.
        /// </summary>
        [DataMember(Name = "unitPrice")]
        [JsonPropertyName("unitPrice")]
        public int? UnitPrice { get; set; }

        [DataMember(Name = "vat100")]
        [JsonPropertyName("vat100")]
        public int? Vat100 { get; set; }

        [DataMember(Name = "addons")]
        [JsonPropertyName("addons")]
        public IList<AddonValue> Addons { get; set; }
    }
    
    /// <summary>
    /// Pairs a traveller category id with a count; Count is a plain int, so an entry missing it
    /// reads as 0, and entries with the same TravellerCategoryId are not merged here.
    /// </summary>
    public class VoucherTicketTraveller
    {
        public int TravellerCategoryId { get; set; }
        public int Count { get; set; }
    }
}
