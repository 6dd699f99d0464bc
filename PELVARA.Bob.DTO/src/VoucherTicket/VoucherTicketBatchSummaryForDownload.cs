/*
 * Flat record of one batch for download. Every date stays a DateTime, but payment status, product
 * category, traveller category, zones, addons and all prices are already rendered as strings, so
 * consumers can print values without lookups. Beside the available and activated code lists it
 * carries separate counters, NumberOfActivatedCodes, NumberOfUniqueDeviceActivations and
 * NumberOfCodes, which are set independently of the list lengths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class VoucherTicketBatchSummaryForDownload
    {
        /// <summary>
        /// OrderDate, ValidFrom and ValidTo are non-nullable and default to DateTime.MinValue when
        /// unset; only ActivatesOn can be null.
        /// </summary>
        [DataMember(Name = "orderDate")]
        [JsonPropertyName("orderDate")]
        public DateTime OrderDate { get; set; }

        [DataMember(Name = "validFrom")]
        [JsonPropertyName("validFrom")]
        public DateTime ValidFrom { get; set; }

        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public DateTime ValidTo { get; set; }

        [DataMember(Name = "activatesOn")]
        [JsonPropertyName("activatesOn")]
        public DateTime? ActivatesOn { get; set; }

        [DataMember(Name = "addonString")]
        [JsonPropertyName("addonString")]
        public string AddonString { get; set; }

        [DataMember(Name = "zonesString")]
        [JsonPropertyName("zonesString")]
        public string ZonesString { get; set; }

        /// <summary>
        /// This field and PaymentStatusString hold display text rather than the typed values that
        /// VoucherTicketBatchSummary carries for the same information.
        /// </summary>
        [DataMember(Name = "productCategoryString")]
        [JsonPropertyName("productCategoryString")]
        public string ProductCategoryString { get; set; }

        [DataMember(Name = "paymentStatusString")]
        [JsonPropertyName("paymentStatusString")]
        public string PaymentStatusString { get; set; }

        [DataMember(Name = "companyName")]
        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        [DataMember(Name = "department")]
        [JsonPropertyName("department")]
        public string Department { get; set; }

        [DataMember(Name = "contactPersonName")]
        [JsonPropertyName("contactPersonName")]
        public string ContactPersonName { get; set; }

        [DataMember(Name = "contactPersonEmail")]
        [JsonPropertyName("contactPersonEmail")]
        public string ContactPersonEmail { get; set; }

        /// <summary>
        /// The JSON key is "contextPersonPhone", matching the property name, so clients must send
        /// and read that exact spelling.
        /// </summary>
        [DataMember(Name = "contextPersonPhone")]
        [JsonPropertyName("contextPersonPhone")]
        public string ContextPersonPhone { get; set; }

        [DataMember(Name = "postalAddress")]
        [JsonPropertyName("postalAddress")]
        public string PostalAddress { get; set; }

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

        [DataMember(Name = "travellerCategoryString")]
        [JsonPropertyName("travellerCategoryString")]
        public string TravellerCategoryString { get; set; }

        [DataMember(Name = "availableCodes")]
        [JsonPropertyName("availableCodes")]
        public List<string> AvailableCodes { get; set; }

        /// <summary>
        /// The property is ActivatedCodes but the wire name is "usedCodes", so JSON readers see
        /// "used" where the code says "activated".
        /// </summary>
        [DataMember(Name = "usedCodes")]
        [JsonPropertyName("usedCodes")]
        public List<string> ActivatedCodes { get; set; }

        /// <summary>
        /// Likewise serialized as "numberOfUsedCodes"; it is a separate int, not computed from
        /// ActivatedCodes.Count.
        /// </summary>
        [DataMember(Name = "numberOfUsedCodes")]
        [JsonPropertyName("numberOfUsedCodes")]
        public int NumberOfActivatedCodes { get; set; }

        /// <summary>
        /// A separate counter from NumberOfActivatedCodes; each is set on its own, so the two can
        /// hold different values.
        /// </summary>
        [DataMember(Name = "numberOfUniqueDeviceActivations")]
        [JsonPropertyName("numberOfUniqueDeviceActivations")]
        public int NumberOfUniqueDeviceActivations { get; set; }

        [DataMember(Name = "codeBatchType")]
        [JsonPropertyName("codeBatchType")]
        public VoucherCodeBatchType CodeBatchType { get; set; }

        [DataMember(Name = "eventCode")]
        [JsonPropertyName("eventCode")]
        public string EventCode { get; set; }

        /// <summary>
        /// Prices are strings, so number formatting, currency and rounding are fixed by whoever
        /// fills them and cannot be recomputed from this object.
        /// </summary>
        [DataMember(Name = "totalPrice")]
        [JsonPropertyName("totalPrice")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "totalPriceInclVat")]
        [JsonPropertyName("totalPriceInclVat")]
        public string TotalPriceInclVat { get; set; }

        [DataMember(Name = "productPrice")]
        [JsonPropertyName("productPrice")]
        public string ProductPrice { get; set; }

        [DataMember(Name = "productPriceVat")]
        [JsonPropertyName("productPriceVat")]
        public string ProductPriceVat { get; set; }

        [DataMember(Name = "productPriceExclVat")]
        [JsonPropertyName("productPriceExclVat")]
        public string ProductPriceExclVat { get; set; }

        /// <summary>
        /// Stored independently of AvailableCodes and ActivatedCodes; nothing here checks that
        /// their counts add up to this value.
        /// </summary>
        [DataMember(Name = "numberOfCodes")]
        [JsonPropertyName("numberOfCodes")]
        public int NumberOfCodes { get; set; }
    }
}
