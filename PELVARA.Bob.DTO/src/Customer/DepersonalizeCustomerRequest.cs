/*
 * Request body naming the user to depersonalize by id; a missing key yields 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class DepersonalizeCustomerRequest
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }
    }
}
