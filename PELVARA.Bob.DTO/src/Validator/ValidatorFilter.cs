/*
 * Collects the paging, ordering and filter settings for a validator listing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ValidatorFilter
    {
        /// <summary>
        /// Take, Page and OrderDescending are nullable, so a client can leave them out and they
        /// arrive as null instead of 0 or false.
        /// </summary>
        [DataMember(Name = "take")]
        [JsonPropertyName("take")]
        public int? Take { get; set; }

        [DataMember(Name = "page")]
        [JsonPropertyName("page")]
        public int? Page { get; set; }

        [DataMember(Name = "orderDescending")]
        [JsonPropertyName("orderDescending")]
        public bool? OrderDescending { get; set; }

        [DataMember(Name = "orderBy")]
        [JsonPropertyName("orderBy")]
        public string OrderBy { get; set; }

        [DataMember(Name = "company")]
        [JsonPropertyName("company")]
        public string Company { get; set; }

        /// <summary>
        /// A list, so a single request can carry several statuses.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public IList<ValidatorStatus> Status { get; set; }

        /// <summary>
        /// A plain int, so an omitted filterType arrives as 0.
        /// </summary>
        [DataMember(Name = "filterType")]
        [JsonPropertyName("filterType")]
        public int FilterType { get; set; }

        [DataMember(Name = "filterQuery")]
        [JsonPropertyName("filterQuery")]
        public string FilterQuery { get; set; }
    }
}
