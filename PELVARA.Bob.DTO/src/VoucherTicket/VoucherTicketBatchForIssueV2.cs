/*
 * Describes one voucher code batch with the values needed to derive data for its codes before
 * issuing them, using plain integer ids for category, zones, traveller category and operator. Each
 * field marked with DataMember carries the same wire name for the data-contract and
 * System.Text.Json serializers. ProductCategoryId reads and writes the same storage as
 * ProductCategory, so the two can never differ.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// This class could maybe belong with voucher code batches if the response was changed, as this class
    /// contains information about a voucher code batch directly used to derive data to voucher codes before
    /// issuing them.
    /// </summary>
    [DataContract]
    public class VoucherTicketBatchForIssueV2: IProductOffersRequest
    {
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }

        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public int ProductCategory { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<int> Zones { get; set; }

        [DataMember(Name = "fromVoucherCodeId")]
        [JsonPropertyName("fromVoucherCodeId")]
        public int FromVoucherCodeId { get; set; }

        [Identifier]
        [DataMember(Name = "ticketPurchaseId")]
        [JsonPropertyName("ticketPurchaseId")]
        public int? TicketPurchaseId { get; set; }

        [DataMember(Name = "batchValidFrom")]
        [JsonPropertyName("batchValidFrom")]
        public DateTime BatchValidFrom { get; set; }

        /// <summary>
        /// Nullable, unlike BatchValidFrom and BatchValidTo, so a batch may carry no activation
        /// date.
        /// </summary>
        [DataMember(Name = "batchActivatesOn")]
        [JsonPropertyName("batchActivatesOn")]
        public DateTime? BatchActivatesOn { get; set; }

        [DataMember(Name = "batchValidTo")]
        [JsonPropertyName("batchValidTo")]
        public DateTime BatchValidTo { get; set; }

        [DataMember(Name = "travellerCategory")]
        [JsonPropertyName("travellerCategory")]
        public int TravellerCategory { get; set; }

        [DataMember(Name = "operatorValue")]
        [JsonPropertyName("operatorValue")]
        public int OperatorValue { get; set; }

        [DataMember(Name = "lockedToGroupId")]
        [JsonPropertyName("lockedToGroupId")]
        public int? LockedToGroupId { get; set; }

        [DataMember(Name = "voucherCodeStatus")]
        [JsonPropertyName("voucherCodeStatus")]
        public VoucherCodeStatus VoucherCodeStatus { get; set; }

        #region Added 2021-01-14 for use in new endpoint GetProductOffersForVoucherTicketBatch.

        /// <summary>
        /// This is the new interface implementation, which aliases ProductCategory to be renamed ProductCategoryId
        /// </summary>
        public int ProductCategoryId
        {
            // There is no backing field of its own: setting ProductCategoryId to 5 makes
            // ProductCategory 5, and the reverse also holds. It has no DataMember, so the
            // data-contract serializer skips it.
            get { return ProductCategory; }
            set { ProductCategory = value; }
        }

        [DataMember(Name = "addons")]
        [JsonPropertyName("addons")]
        public IList<AddonValue> Addons { get; set; }

        /// <summary>
        /// Without a DataMember attribute, the data-contract serializer leaves this out.
        /// System.Text.Json still writes public properties, so it appears in JSON but not in
        /// data-contract output.
        /// </summary>
        public IList<Travellers> Travellers { get; set; }

        #endregion
    }
}
