using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Product;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// This class could maybe belong with voucher code batches if the response was changed, as this class
    /// contains information about a voucher code batch directly used to derive data to voucher codes before
    /// issuing them.
    /// </summary>
    [DataContract]
    public class VoucherTicketBatchForIssue
    {
        /// <summary>
        /// Batch data used to fill in each voucher code before issuing.
        /// </summary>
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }

        /// <summary>
        /// Uses typed product category, zone and traveller objects; the V2 contract carries plain
        /// ints instead.
        /// </summary>
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        /// <summary>
        /// Codes from this id on are the ones the issue applies to.
        /// </summary>
        [DataMember(Name = "fromVoucherCodeId")]
        [JsonPropertyName("fromVoucherCodeId")]
        public int FromVoucherCodeId { get; set; }

        /// <summary>
        /// Null when no ticket order exists yet.
        /// </summary>
        [DataMember(Name = "ticketOrderId")]
        [JsonPropertyName("ticketOrderId")]
        public int? TicketOrderId { get; set; }

        [DataMember(Name = "batchValidFrom")]
        [JsonPropertyName("batchValidFrom")]
        public DateTime BatchValidFrom { get; set; }

        /// <summary>
        /// Activation can differ from BatchValidFrom; codes are usable from the activation date
        /// until BatchValidTo.
        /// </summary>
        [DataMember(Name = "batchActivatesOn")]
        [JsonPropertyName("batchActivatesOn")]
        public DateTime BatchActivatesOn { get; set; }

        [DataMember(Name = "batchValidTo")]
        [JsonPropertyName("batchValidTo")]
        public DateTime BatchValidTo { get; set; }

        [DataMember(Name = "travellerCategory")]
        [JsonPropertyName("travellerCategory")]
        public TravellerCategory TravellerCategory { get; set; }

        /// <summary>
        /// Null when the batch is open to any group.
        /// </summary>
        [DataMember(Name = "lockedToGroupId")]
        [JsonPropertyName("lockedToGroupId")]
        public int? LockedToGroupId { get; set; }
    }
}
