/*
 * Sort instruction made of a ColumnType from the Customer namespace and a SortAscending flag,
 * which defaults to false when the field is omitted.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Customer;

namespace PELVARA.Bob.DTO
{
    [DataContract]
    public class GenericSorting
    {
        [DataMember(Name = "sortBy")]
        [JsonPropertyName("sortBy")]
        public ColumnType SortBy { get; set; }

        [DataMember(Name = "sortAscending")]
        [JsonPropertyName("sortAscending")]
        public bool SortAscending { get; set; }
    }
}
