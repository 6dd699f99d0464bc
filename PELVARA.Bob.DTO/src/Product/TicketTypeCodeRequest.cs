/*
 * Request body carrying a ticket type code and a key as plain strings; neither property has a
 * validation attribute, so either may arrive null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class TicketTypeCodeRequest
    {
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "key")]
        [JsonPropertyName("key")]
        public string Key { get; set; }
    }
}
