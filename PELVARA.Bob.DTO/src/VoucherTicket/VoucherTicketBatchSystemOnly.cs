/*
 * Minimal view of a system-only batch: id, company and department names, validity dates, and
 * product settings given as a typed Zone list and category values instead of display strings.
 * GetSystemOnlyVoucherTicketBatchesResponse uses it as its list element.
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
    public class VoucherTicketBatchSystemOnly
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "companyName")]
        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        [DataMember(Name = "departmentName")]
        [JsonPropertyName("departmentName")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so missing values read as DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "validFrom")]
        [JsonPropertyName("validFrom")]
        public DateTime ValidFrom { get; set; }

        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public DateTime ValidTo { get; set; }

        /// <summary>
        /// In VoucherTicketBatchSummary the Zones list is obsolete, but here it is the only zone
        /// data carried.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        [DataMember(Name = "productCategoryId")]
        [JsonPropertyName("productCategoryId")]
        public ProductCategory ProductCategoryId { get; set; }

        [DataMember(Name = "travellerCategoryId")]
        [JsonPropertyName("travellerCategoryId")]
        public TravellerCategory TravellerCategoryId { get; set; }
    }
}
