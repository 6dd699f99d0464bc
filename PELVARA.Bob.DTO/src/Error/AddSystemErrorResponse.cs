/*
 * Carries the id assigned to an added error; the DataContract Name affects only DataContract
 * serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract(Name = "addSystemErrorResponse")]
    public class AddSystemErrorResponse
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public long Id { get; set; }
    }
}
