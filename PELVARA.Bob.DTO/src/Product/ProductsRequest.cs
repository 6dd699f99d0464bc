/*
 * Request body for a product search: zones, traveller counts per category and four filters for
 * payment method, product, traveller and discount categories. The filters are flag-typed, so one
 * value can hold several categories at once, and each carries EnumDataType so data-annotation
 * validation checks it against its enum type. Both serializers share every field name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class ProductsRequest
    {
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        /// <summary>
        /// Plain ints with no attribute, so a missing count deserializes as 0.
        /// </summary>
        [DataMember(Name = "adultTravellers")]
        [JsonPropertyName("adultTravellers")]
        public int AdultTravellers { get; set; }

        [DataMember(Name = "childTravellers")]
        [JsonPropertyName("childTravellers")]
        public int ChildTravellers { get; set; }

        [DataMember(Name = "seniorTravellers")]
        [JsonPropertyName("seniorTravellers")]
        public int SeniorTravellers { get; set; }

        [EnumDataType(typeof(PaymethodFlags))]
        [DataMember(Name = "paymethodFlags")]
        [JsonPropertyName("paymethodFlags")]
        public PaymethodFlags PaymentMethodFlags { get; set; }

        /// <summary>
        /// The property name ends in Ids, but it holds a single flag value, not a list.
        /// </summary>
        [EnumDataType(typeof(ProductCategoryFlags))]
        [DataMember(Name = "productCategoryIds")]
        [JsonPropertyName("productCategoryIds")]
        public ProductCategoryFlags ProductCategoryIds { get; set; }

        [EnumDataType(typeof(TravellerCategoryFlags))]
        [DataMember(Name = "travellerCategoryIds")]
        [JsonPropertyName("travellerCategoryIds")]
        public TravellerCategoryFlags TravellerCategoryIds { get; set; }

        [EnumDataType(typeof(DiscountCategoryFlags))]
        [DataMember(Name = "discountCategoryIds")]
        [JsonPropertyName("discountCategoryIds")]
        public DiscountCategoryFlags DiscountCategoryIds { get; set; }
    }
}
