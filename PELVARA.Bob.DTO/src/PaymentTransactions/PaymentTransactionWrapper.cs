/*
 * Groups payment transactions by source into two separate lists of the same PaymentTransaction
 * type; either list stays null when its key is missing from the payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.PaymentTransactions
{
    [DataContract]
    public class PaymentTransactionWrapper
    {
        [DataMember(Name = "netsTransactions")]
        [JsonPropertyName("netsTransactions")]
        public List<PaymentTransaction> NetsTransactions { get; set; }

        [DataMember(Name = "swishTransactions")]
        [JsonPropertyName("swishTransactions")]
        public List<PaymentTransaction> SwishTransactions { get; set; }
    }
}
