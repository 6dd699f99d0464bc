/*
 * Request body asking for one customer's details, identified only by customer user id.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class GetCustomerDetailsRequest : IWithCustomerUserId
    {
        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }
}
