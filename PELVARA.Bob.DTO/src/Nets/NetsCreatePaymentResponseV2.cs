/*
 * Second form of the create-payment result, returning a correlation id instead of a transaction id
 * alongside the terminal URL.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsCreatePaymentResponseV2
    {
        [DataMember(Name = "url")]
        [JsonPropertyName("url")]
        public string TerminalUrl { get; set; }
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; }

        /// <summary>
        /// This is the only constructor, so anything that builds the object must supply both
        /// values.
        /// </summary>
        public NetsCreatePaymentResponseV2(string terminalUrl, string correlationId)
        {
            this.TerminalUrl = terminalUrl;
            this.CorrelationId = correlationId;
        }
    }
}
