using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Product
{
    /// <summary>
    /// Asks for ticket types covering the given zones within one product category.
    /// </summary>
    [DataContract]
    public class TicketTypeRequest
    {
        /// <summary>
        /// Each zone in the list must be a defined Zone value.
        /// </summary>
        [DefinedZones]
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        [EnumDataType(typeof(ProductCategory))]
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }

        private sealed class DefinedZonesAttribute : ValidationAttribute
        {
            public override bool IsValid(object value)
            {
                if (!(value is IEnumerable<Zone> zones))
                    return value == null;
                foreach (var zone in zones)
                {
                    if (!System.Enum.IsDefined(typeof(Zone), zone))
                        return false;
                }
                return true;
            }
        }
    }
}
