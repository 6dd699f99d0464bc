/*
 * Holds four float discount values; the SL and XT members keep upper-case serialized names, unlike
 * the camel-case "fundDiscount".
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [DataContract]
    public class FareModifiers
    {
        [DataMember(Name = "fundDiscount")]
        public float FundDiscount { get; set; }

        [DataMember(Name = "SLDiscount")]
        public float SLDiscount { get; set; }

        [DataMember(Name = "XT1Discount")]
        public float XT1Discount { get; set; }

        [DataMember(Name = "XT6Discount")]
        public float XT6Discount { get; set; }
    }
}
