/*
 * Wraps the ValidatorFilter, which holds the paging, ordering and filter settings for a validator
 * listing.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ListValidatorsRequest
    {
        [DataMember(Name = "filter")]
        [JsonPropertyName("filter")]
        public ValidatorFilter Filter { get; set; }
    }
}
