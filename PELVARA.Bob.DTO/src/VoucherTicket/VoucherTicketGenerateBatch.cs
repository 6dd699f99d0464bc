/*
 * Request to generate a batch of voucher codes for a company. It gives the number of codes, their
 * validity window, an optional activation date, an activation code and limits, and the product as
 * typed category, zone and traveller category values. Fields that are not nullable arrive as their
 * default rather than null when omitted from JSON; only the int? fields and ActivatesOn can carry
 * null to mean "not given".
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
    public class VoucherTicketGenerateBatch
    {
        [DataMember(Name = "companyId")]
        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }

        /// <summary>
        /// CodeCount is a plain int; a missing value reads as 0, and nothing here restricts it to
        /// positive numbers.
        /// </summary>
        [DataMember(Name = "codeCount")]
        [JsonPropertyName("codeCount")]
        public int CodeCount { get; set; }

        /// <summary>
        /// Defaults to false when the key is absent from the body.
        /// </summary>
        [DataMember(Name = "systemOnly")]
        [JsonPropertyName("systemOnly")]
        public bool SystemOnly { get; set; }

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

        /// <summary>
        /// The key is "productCategory" here, while the summary types use "productCategoryId" for
        /// the same type.
        /// </summary>
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }
        
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        [DataMember(Name = "travellerCategoryId")]
        [JsonPropertyName("travellerCategoryId")]
        public TravellerCategory TravellerCategoryId { get; set; }

        [DataMember(Name = "referenceNumber")]
        [JsonPropertyName("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "referencePersonName")]
        [JsonPropertyName("referencePersonName")]
        public string ReferencePersonName { get; set; }

        /// <summary>
        /// Sent as a nullable int, whereas VoucherTicketBatchSummary returns lockedToGroup as a
        /// string.
        /// </summary>
        [DataMember(Name = "lockedToGroup")]
        [JsonPropertyName("lockedToGroup")]
        public int? LockedToGroup { get; set; }
    }
}
