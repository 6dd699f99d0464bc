    /*
     * Hospital ticket activation request holding a code, correlation ids and a bearer token; it
     * does not inherit AbstractChecksumRequest.
     */
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.Text.Json.Serialization;
    using PELVARA.Bob.DTO.ModelValidation;

    namespace PELVARA.Api.DTO.VoucherTicket
    {

        [DataContract]
        public class ActivateHospitalTicketRequest
        {
        [Required]
        [StringLength(20)]
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        /// <summary>
        /// Required rejects a null list; CollectionLength(1, 5) sets bounds on the number of
        /// entries.
        /// </summary>
        [Required]
        [CollectionLength(1, 5)]
        [DataMember(Name = "correlationIds")]
        [JsonPropertyName("correlationIds")]
        public List<string> CorrelationIds { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
    }
