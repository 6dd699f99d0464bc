/*
 * Holds an operator's company and contact details for serialization, with every property mapped to
 * one wire name that both the data contract serializer and System.Text.Json use. All fields are
 * plain strings with no validation attributes, and the four address lines are separate properties
 * rather than a list.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Operator
{
    [DataContract]
    public class OperatorInfo
    {
        [DataMember(Name = "operatorName")]
        [JsonPropertyName("operatorName")]
        public string OperatorName { get; set; }

        [DataMember(Name = "orgNo")]
        [JsonPropertyName("orgNo")]
        public string OrgNo { get; set; }

        /// <summary>
        /// The wire name kundtjanstTel differs from the property name PhoneNo, so payloads and
        /// clients must use kundtjanstTel.
        /// </summary>
        [DataMember(Name = "kundtjanstTel")]
        [JsonPropertyName("kundtjanstTel")]
        public string PhoneNo { get; set; }

        [DataMember(Name = "vatRegNo")]
        [JsonPropertyName("vatRegNo")]
        public string VatRegNo { get; set; }

        [DataMember(Name = "homePage")]
        [JsonPropertyName("homePage")]
        public string HomePage { get; set; }

        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [DataMember(Name = "addressLine1")]
        [JsonPropertyName("addressLine1")]
        public string AddressLine1 { get; set; }

        [DataMember(Name = "addressLine2")]
        [JsonPropertyName("addressLine2")]
        public string AddressLine2 { get; set; }

        [DataMember(Name = "addressLine3")]
        [JsonPropertyName("addressLine3")]
        public string AddressLine3 { get; set; }

        [DataMember(Name = "addressLine4")]
        [JsonPropertyName("addressLine4")]
        public string AddressLine4 { get; set; }
    }
}
