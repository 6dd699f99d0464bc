/*
 * Response holding a single integer Id under the id key, which is 0 when the field is absent.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class CreateVoucherTicketCompanyResponse
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }
    }
}
