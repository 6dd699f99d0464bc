/*
 * Changes the last valid date of one batch, which is identified here by a long id rather than the
 * int batch ids used by the other requests.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class SaveBatchValidToRequest
    {
        [DataMember(Name = "obfuscatedBatchId")]
        [JsonPropertyName("obfuscatedBatchId")]
        public long ObfuscatedBatchId { get; set; }

        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public DateTime ValidTo { get; set; }
    }
}
