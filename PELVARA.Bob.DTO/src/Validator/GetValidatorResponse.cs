/*
 * Describes one validator in detail. It has the summary fields that ValidatorInfo lists, plus MAC,
 * MTU, software versions, serial, uptime and its Syslog entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorResponse
    {
        [DataMember(Name = "mac")]
        [JsonPropertyName("mac")]
        public string Mac { get; set; }

        /// <summary>
        /// The numeric fields are nullable, so a value that was not reported serializes as null
        /// instead of 0; BusId, LastReport and Queue work the same way.
        /// </summary>
        [DataMember(Name = "mtu")]
        [JsonPropertyName("mtu")]
        public int? Mtu { get; set; }

        [DataMember(Name = "pythonVersion")]
        [JsonPropertyName("pythonVersion")]
        public string PythonVersion { get; set; }

        [DataMember(Name = "puppetVersion")]
        [JsonPropertyName("puppetVersion")]
        public string PuppetVersion { get; set; }

        [DataMember(Name = "serial")]
        [JsonPropertyName("serial")]
        public string Serial { get; set; }

        /// <summary>
        /// Uptime is kept as text, so this type imposes no unit or format on it.
        /// </summary>
        [DataMember(Name = "uptime")]
        [JsonPropertyName("uptime")]
        public string Uptime { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [DataMember(Name = "operator")]
        [JsonPropertyName("operator")]
        public string Operator { get; set; }

        [DataMember(Name = "busId")]
        [JsonPropertyName("busId")]
        public int? BusId { get; set; }

        [DataMember(Name = "lastReport")]
        [JsonPropertyName("lastReport")]
        public DateTime? LastReport { get; set; }

        [DataMember(Name = "validatorVersion")]
        [JsonPropertyName("validatorVersion")]
        public string ValidatorVersion { get; set; }

        [DataMember(Name = "feederVersion")]
        [JsonPropertyName("feederVersion")]
        public string FeederVersion { get; set; }

        /// <summary>
        /// Status is not nullable, so an unset value serializes as the enum's default value 0.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public ValidatorStatus Status { get; set; }

        [DataMember(Name = "queue")]
        [JsonPropertyName("queue")]
        public int? Queue { get; set; }

        /// <summary>
        /// Declared as IEnumerable, so any sequence can fill it and readers only enumerate it.
        /// </summary>
        [DataMember(Name = "logs")]
        [JsonPropertyName("logs")]
        public IEnumerable<Syslog> Logs { get; set; }
    }
}
