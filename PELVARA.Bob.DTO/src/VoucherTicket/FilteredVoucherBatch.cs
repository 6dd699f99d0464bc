/*
 * One row of a filtered voucher batch listing, held in FilteredVoucherBatch lists inside
 * FilteredVoucherBatchWrapper next to a TotalCount. It flattens batch, company, code-usage,
 * validity and payment data into plain members. Three members marked Obsolete are still
 * serialized, because Obsolete only produces compiler warnings and does not affect either
 * serializer.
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
    public class FilteredVoucherBatch
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "companyId")]
        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }

        [DataMember(Name = "company")]
        [JsonPropertyName("company")]
        public string Company { get; set; }
        
        [DataMember(Name = "department")]
        [JsonPropertyName("department")]
        public string Department { get; set; }

        [DataMember(Name = "orderDate")]
        [JsonPropertyName("orderDate")]
        public DateTime OrderDate { get; set; }

        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// CodesActivatedCount and CodeCount are independent ints; nothing in this type ties the
        /// activated count to CodeCount.
        /// </summary>
        [DataMember(Name = "codesActivatedCount")]
        [JsonPropertyName("codesActivatedCount")]
        public int CodesActivatedCount { get; set; }

        [DataMember(Name = "codeCount")]
        [JsonPropertyName("codeCount")]
        public int CodeCount { get; set; }
        
        /// <summary>
        /// MaxActivations and MaxActivationsPerDevice are plain ints with no range attributes, and
        /// 0 is also what an omitted value deserializes to.
        /// </summary>
        [DataMember(Name = "maxActivations")]
        [JsonPropertyName("maxActivations")]
        public int MaxActivations { get; set; }

        [DataMember(Name = "maxActivationsPerDevice")]
        [JsonPropertyName("maxActivationsPerDevice")]
        public int MaxActivationsPerDevice { get; set; }

        /// <summary>
        /// FirstVoucherCode is a single string, not the batch's full list of codes.
        /// </summary>
        [DataMember(Name = "firstVoucherCode")]
        [JsonPropertyName("firstVoucherCode")]
        public string FirstVoucherCode { get; set; }
        
        /// <summary>
        /// ValidFrom and ValidTo are non-nullable DateTimes, while ActivatesOn and BlockedDate are
        /// nullable, so null there means no value rather than DateTime.MinValue.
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

        [DataMember(Name = "blockedDate")]
        [JsonPropertyName("blockedDate")]
        public DateTime? BlockedDate { get; set; }

        [DataMember(Name = "voucherCodeBatchType")]
        [JsonPropertyName("voucherCodeBatchType")]
        public VoucherCodeBatchType VoucherCodeBatchType { get; set; }

        /// <summary>
        /// Callers that touch Zones get an obsolete warning, but the member is still read and
        /// written under the zones key.
        /// </summary>
        [Obsolete]
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        [DataMember(Name = "paymentStatus")]
        [JsonPropertyName("paymentStatus")]
        public VoucherTicketBatchPaymentStatus PaymentStatus { get; set; }

        /// <summary>
        /// SystemOnly is a nullable bool, so an absent value and false stay distinct.
        /// </summary>
        [Obsolete]
        [DataMember(Name = "systemOnly")]
        [JsonPropertyName("systemOnly")]
        public bool? SystemOnly { get; set; }

        /// <summary>
        /// This member is obsolete like Zones; it uses the same ProductCategory enum type as
        /// AvailablePersonalVoucherTickets.ProductCategoryId.
        /// </summary>
        [Obsolete]
        [DataMember(Name = "productCategoryId")]
        [JsonPropertyName("productCategoryId")]
        public ProductCategory ProductCategoryId { get; set; }

        [DataMember(Name = "productDisplayName")]
        [JsonPropertyName("productDisplayName")]
        public string ProductDisplayName { get; set; }

        [DataMember(Name = "adminUser")]
        [JsonPropertyName("adminUser")]
        public string AdminUser { get; set; }
    }
}
