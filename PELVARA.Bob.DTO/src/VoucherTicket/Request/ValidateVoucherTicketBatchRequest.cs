/*
 * Describes a voucher-code batch to validate and serves as an IProductOffersRequest. It carries an
 * operator, a product category, a traveller category, zones, an activation code, a batch type and
 * add-ons.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.VoucherTicket;

namespace PELVARA.Bob.DTO.VoucherTicket.Request
{
    [DataContract]
    public class ValidateVoucherTicketBatchRequest : IProductOffersRequest
    {
        [DataMember(Name = "operatorValue")]
        [JsonPropertyName("operatorValue")]
        public int OperatorValue { get; set; }

        [DataMember(Name = "productCategoryValue")]
        [JsonPropertyName("productCategoryValue")]
        public int ProductCategoryValue { get; set; }

        /// <summary>
        /// An alias with no storage of its own, so setting ProductCategoryId to 5 makes
        /// productCategoryValue serialize as 5. DataContractSerializer skips it because it has no
        /// DataMember, while System.Text.Json ignores DataMember and writes it under its own name.
        /// </summary>
        public int ProductCategoryId
        {
            get => ProductCategoryValue;
            set => ProductCategoryValue = value;
        }

        [DataMember(Name = "travellerCategoryValue")]
        [JsonPropertyName("travellerCategoryValue")]
        public int TravellerCategoryValue { get; set; }

        /// <summary>
        /// It has no DataMember or JsonIgnore, so only System.Text.Json carries it, under the
        /// property name or the naming policy.
        /// </summary>
        public IList<Travellers> Travellers { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<int> Zones { get; set; }

        [DataMember(Name = "activationCode")]
        [JsonPropertyName("activationCode")]
        public string ActivationCode { get; set; }

        [DataMember(Name = "batchType")]
        [JsonPropertyName("batchType")]
        public VoucherCodeBatchType BatchType { get; set; }

        [DataMember(Name = "addons")]
        [JsonPropertyName("addons")]
        public IList<AddonValue> Addons { get; set; }
    }
}
