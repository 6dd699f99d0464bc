/*
 * Links a set of zones to one product category. Zones is a HashSet, so a payload that lists the
 * same zone twice keeps it once, and the empty constructor leaves Zones null until it is set or
 * deserialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [DataContract]
    public class ZonesLink
    {
        public ZonesLink()
        {
        }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public HashSet<Zone> Zones { get; set; }

        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }
    }
}
