/*
 * Response to a manual travel-fund credit, adding a fund transaction id to what
 * BaseActivityResponse carries so that it also satisfies IWithFundTransactionId.
 */
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit
{
    public class ManualCreditTravelFundResponse : BaseActivityResponse, IWithFundTransactionId
    {
        [Identifier]
        [System.Runtime.Serialization.DataMember(Name = "fundTransactionId")]
        [System.Text.Json.Serialization.JsonPropertyName("fundTransactionId")]
        public int FundTransactionId { get; set; }
    }
}
