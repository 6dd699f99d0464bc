using System.Runtime.Serialization;
using System.Text.Json.Serialization;
namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class TravelFund
    {
        /// <summary>
        /// The balance, i.e. funds, available for the user
        /// </summary>
        [DataMember(Name = "balance")]
        [JsonPropertyName("balance")]
        public int Balance { get; set; }
    }
}
