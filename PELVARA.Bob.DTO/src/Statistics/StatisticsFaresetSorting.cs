/*
 * Sort setting for the fare-set sales list of GetStatisticsRequest: a ColumnType to sort by and a
 * direction flag. The flag defaults to false, so an omitted value means descending.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.Customer;

namespace PELVARA.Bob.DTO.Statistics
{
    [DataContract]
    public class StatisticsFaresetSorting
    {
        [DataMember(Name = "sortAscending")]
        [JsonPropertyName("sortAscending")]
        public bool SortAscending { get; set; }

        [DataMember(Name = "sortBy")]
        [JsonPropertyName("sortBy")]
        public ColumnType SortBy { get; set; }    
    }
}
