/*
 * Request body naming zones and one product category for a ticket type lookup. Both members carry
 * enum validation attributes: EnumListDataType checks each zone and EnumDataType checks the
 * category.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class TicketTypeRequest
    {
        /// <summary>
        /// Each zone in the list must be a defined Zone value.
        /// </summary>
        [EnumListDataType(typeof(Zone))]
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        /// <summary>
        /// A product category outside the ProductCategory enum fails model validation.
        /// </summary>
        [EnumDataType(typeof(ProductCategory))]
        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }
    }
}
