/*
 * Request body asking for one customer by customer user id; it has the same shape as
 * GetCustomerDetailsRequest but is a separate type.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class GetCustomerRequest : IWithCustomerUserId
    {
        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }
}
