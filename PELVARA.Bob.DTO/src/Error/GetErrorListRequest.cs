/*
 * Paging parameters for an error list; Page and PageSize are plain ints with no range checks here,
 * so zero or negative values pass through.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class GetErrorListRequest
    {
        [DataMember(Name = "page")]
        [JsonPropertyName("page")]
        public int Page { get; set; }

        [DataMember(Name = "pageSize")]
        [JsonPropertyName("pageSize")]
        public int PageSize { get; set; }
    }
}
