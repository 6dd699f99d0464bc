/*
 * Summarizes one validator for a listing: name, operator, bus, last report time, software
 * versions, status and queue. It is a subset of the fields GetValidatorResponse returns.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ValidatorInfo
    {
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { set; get; }

        [DataMember(Name = "operator")]
        [JsonPropertyName("operator")]
        public string Operator { set; get; }

        /// <summary>
        /// BusId, LastReport and Queue are nullable, so an unknown value serializes as null; Status
        /// is not nullable and falls back to the enum value 0.
        /// </summary>
        [DataMember(Name = "busId")]
        [JsonPropertyName("busId")]
        public int? BusId { set; get; }

        [DataMember(Name = "lastReport")]
        [JsonPropertyName("lastReport")]
        public DateTime? LastReport { set; get; }

        [DataMember(Name = "validatorVersion")]
        [JsonPropertyName("validatorVersion")]
        public string ValidatorVersion { set; get; }

        [DataMember(Name = "feederVersion")]
        [JsonPropertyName("feederVersion")]
        public string FeederVersion { set; get; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public ValidatorStatus Status { get; set; }

        [DataMember(Name = "queue")]
        [JsonPropertyName("queue")]
        public int? Queue { set; get; }
    }
}
