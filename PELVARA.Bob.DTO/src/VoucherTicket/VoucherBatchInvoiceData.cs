using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Operator;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// Ready formatted text for a batch invoice; most values are strings already formatted for
    /// display, so no arithmetic is done on them.
    /// </summary>
    [DataContract]
    public class VoucherBatchInvoiceData
    {
        /// <summary>
        /// used for voucher batches in a multi-tenant scenario (white labelling)
        /// </summary>
        [DataMember(Name = "logoUrl")]
        [JsonPropertyName("logoUrl")]
        public string LogoUrl { get; set; }

        /// <summary>
        /// The only typed date here; the other dates arrive as prepared text.
        /// </summary>
        [DataMember(Name = "orderDate")]
        [JsonPropertyName("orderDate")]
        public DateTime OrderDate { get; set; }

        /// <summary>
        /// Some words of how long this voucher is valid.
        /// </summary>
        [DataMember(Name = "validityString")]
        [JsonPropertyName("validityString")]
        public string ValidityString { get; set; }

        /// <summary>
        /// Some words about when the voucher code can be activated.
        /// F.ex. AKTIVERINGSDAG: Voucher-taggen aktiveras från och med torsdag 03 juni 2021.
        /// </summary>
        [DataMember(Name = "activationDateString")]
        [JsonPropertyName("activationDateString")]
        public string ActivationDateString { get; set; }

        /// <summary>
        /// For single-zone voucher code batches, this might name the zone,
        ///
        /// and for multi-zone voucher code batches and voucher code batches valid in the whole traffic area (no zone) it might name the whole area.
        /// </summary>
        [DataMember(Name = "zonesString")]
        [JsonPropertyName("zonesString")]
        public string ZonesString { get; set; }

        /// <summary>
        /// f.ex BUS
        /// </summary>
        [DataMember(Name = "productCategoryString")]
        [JsonPropertyName("productCategoryString")]
        public string ProductCategoryString { get; set; }

        /// <summary>
        /// f.ex Flergångsvoucher (for multi) or Engångsvoucher (for single use).
        /// </summary>
        [DataMember(Name = "voucherCodeBatchTypeString")]
        [JsonPropertyName("voucherCodeBatchTypeString")]
        public string VoucherCodeBatchTypeString { get; set; }

        /// <summary>
        /// For an invoice this might be "FAKTURERAD" or "EJ FAKTURERAD"
        /// </summary>
        [DataMember(Name = "paymentStatusString")]
        [JsonPropertyName("paymentStatusString")]
        public string PaymentStatusString { get; set; }

        /// <summary>
        /// Number of codes in the batch, already formatted as text.
        /// </summary>
        [DataMember(Name = "codeCountString")]
        [JsonPropertyName("codeCountString")]
        public string CodeCountString { get; set; }

        /// <summary>
        /// Multi-use code count, formatted like CodeCountString.
        /// </summary>
        [DataMember(Name = "multiuseCodeCountString")]
        [JsonPropertyName("multiuseCodeCountString")]
        public string MultiuseCodeCountString { get; set; }

        // Beställaren, i.e. the company that bought the batch
        [DataMember(Name = "companyName")]
        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Department of the ordering company.
        /// </summary>
        [DataMember(Name = "department")]
        [JsonPropertyName("department")]
        public string Department { get; set; }

        /// <summary>
        /// Contact person at the ordering company.
        /// </summary>
        [DataMember(Name = "contactPersonName")]
        [JsonPropertyName("contactPersonName")]
        public string ContactPersonName { get; set; }

        [DataMember(Name = "contactPersonEmail")]
        [JsonPropertyName("contactPersonEmail")]
        public string ContactPersonEmail { get; set; }

        /// <summary>
        /// The wire name "contextPersonPhone" must match clients even though it differs from
        /// contactPersonName and contactPersonEmail.
        /// </summary>
        [DataMember(Name = "contextPersonPhone")]
        [JsonPropertyName("contextPersonPhone")]
        public string ContextPersonPhone { get; set; }

        [DataMember(Name = "postalAddress")]
        [JsonPropertyName("postalAddress")]
        public string PostalAddress { get; set; }

        [DataMember(Name = "postalCodeAndCity")]
        [JsonPropertyName("postalCodeAndCity")]
        public string PostalCodeAndCity { get; set; }

        /// <summary>
        /// Reference values printed on the invoice for the buyer.
        /// </summary>
        [DataMember(Name = "referenceNumber")]
        [JsonPropertyName("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "referencePersonName")]
        [JsonPropertyName("referencePersonName")]
        public string ReferencePersonName { get; set; }

        /// <summary>
        /// Organisation number of the ordering company.
        /// </summary>
        [DataMember(Name = "orgNo")]
        [JsonPropertyName("orgNo")]
        public string OrgNo { get; set; }

        /// <summary>
        /// Customer service phone number shown on the invoice.
        /// </summary>
        [DataMember(Name = "kundtjanstTel")]
        [JsonPropertyName("kundtjanstTel")]
        public string KundtjanstTel { get; set; }

        /// <summary>
        /// Operator details for the invoice header.
        /// </summary>
        [DataMember(Name = "operatorInfo")]
        [JsonPropertyName("operatorInfo")]
        public OperatorInfo OperatorInfo { get; set; }

        [DataMember(Name = "travellerCategoryString")]
        [JsonPropertyName("travellerCategoryString")]
        public string TravellerCategoryString { get; set; }

        /// <summary>
        /// Prices are preformatted strings; totals with and without VAT are supplied separately,
        /// not computed here.
        /// </summary>
        [DataMember(Name = "totalPrice")]
        [JsonPropertyName("totalPrice")]
        public string TotalPrice { get; set; }

        [DataMember(Name = "totalPriceExclVat")]
        [JsonPropertyName("totalPriceExclVat")]
        public string TotalPriceExclVat { get; set; }

        [DataMember(Name = "productPrice")]
        [JsonPropertyName("productPrice")]
        public string ProductPrice { get; set; }

        [DataMember(Name = "productVat")]
        [JsonPropertyName("productVat")]
        public string ProductVat { get; set; }
    }
}
