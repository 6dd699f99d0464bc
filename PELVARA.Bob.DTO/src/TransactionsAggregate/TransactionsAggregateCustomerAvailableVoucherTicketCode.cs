using System.Collections.Generic; // For List<Zone>
using System.Runtime.Serialization; // For DataContract, DataMember attributes
using PELVARA.Bob.DTO.Product; // For Zone
using PELVARA.Bob.DTO.ProductDefinitions; // For ProductCategory, TravellerCategory

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Aggregated information for a customer's available voucher ticket code.
    /// </summary>
    [DataContract]
    public class TransactionsAggregateCustomerAvailableVoucherTicketCode
    {
        /* PROPERTIES */

        /// <summary>
        /// The ID of the available voucher ticket code.
        /// </summary>
        [DataMember(Name = "id")]
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id
        {
            // Wire name "id" must stay the same in both attribute sets for DataContract and
            // System.Text.Json clients to agree.
            get; set;
        }

        /// <summary>
        /// The name of the company associated with the voucher.
        /// </summary>
        [DataMember(Name = "companyName")]
        [System.Text.Json.Serialization.JsonPropertyName("companyName")]
        public string CompanyName
        {
            get; set;
        }

        /// <summary>
        /// The name of the department associated with the voucher.
        /// </summary>
        [DataMember(Name = "departmentName")]
        [System.Text.Json.Serialization.JsonPropertyName("departmentName")]
        public string DepartmentName
        {
            get; set;
        }

        /// <summary>
        /// The unique code of the voucher.
        /// </summary>
        [DataMember(Name = "code")]
        [System.Text.Json.Serialization.JsonPropertyName("code")]
        public string Code
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the zones associated with a ticket.
        /// </summary>
        [DataMember(Name = "zones")]
        [System.Text.Json.Serialization.JsonPropertyName("zones")]
        public List<Zone> Zones
        {
            // Null when the field is absent; an empty list and a null list both reach callers, so
            // readers should handle both.
            get; set;
        }

        /// <summary>
        /// The product category for the voucher.
        /// </summary>
        [DataMember(Name = "productCategoryId")]
        [System.Text.Json.Serialization.JsonPropertyName("productCategoryId")]
        public ProductCategory ProductCategoryId
        {
            // Despite the "Id" suffix this holds the ProductCategory enum itself; by default
            // System.Text.Json writes enums as numbers.
            get; set;
        }

        /// <summary>
        /// The traveller category for the voucher.
        /// </summary>
        [DataMember(Name = "travellerCategoryId")]
        [System.Text.Json.Serialization.JsonPropertyName("travellerCategoryId")]
        public TravellerCategory TravellerCategoryId
        {
            // Same pattern as ProductCategoryId: an enum value under a wire name ending in "Id".
            get; set;
        }
    }
}
