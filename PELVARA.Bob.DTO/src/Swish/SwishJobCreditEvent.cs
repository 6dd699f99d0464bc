using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    /// <summary>
    /// Credit result posted by the payment job, with the amount in hundredths.
    /// </summary>
    [DataContract]
    public class SwishJobCreditEvent
    {

        /// <summary>
        /// The unique identifier for the credit batch. It can be used to identify the credit receipt, or a reconciliation.
        /// </summary>
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }

        /// <summary>
        /// The date and time that the payment occurred.
        /// </summary>
        [DataMember(Name = "time")]
        [JsonPropertyName("time")]
        public DateTime Time { get; set; }

        /// <summary>
        /// expressed in "bellas" = full SEK amount multiplied by 100
        /// </summary>
        /// <example>
        /// 20000
        /// </example>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount100 { get; set; }

        /// <summary>
        /// Successful or failed
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// The swish id of the payment.
        /// </summary>
        [DataMember(Name = "swishId")]
        [JsonPropertyName("swishId")]
        public string SwishId { get; set; }

        /// <summary>
        /// Free-form type string, with no enum.
        /// </summary>
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// Success is a separate flag, so it can disagree with the Status string.
        /// </summary>
        [DataMember(Name = "success")]
        [JsonPropertyName("success")]
        public bool Success { get; set; }

        /// <summary>
        /// Must pass the Identifier validation when validation runs.
        /// </summary>
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        [Identifier]
        public int CustomerId { get; set; }
    }
}
