/*
 * Sends a Guid value together with a bearer for a payload verification test.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class TestPayloadVerificationRequest
    {
        /// <summary>
        /// Guid is a value type, so Required cannot detect an omitted value; it arrives as
        /// Guid.Empty.
        /// </summary>
        [Required]
        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        public Guid Value { get; set; }
        
        [Required]
        [DataMember(Name = "bearer")]
        [JsonPropertyName("bearer")]
        public string Bearer { get; set; }
    }
}
