/*
 * Wraps a single TransactionForCrediting, serialized under the member name "transaction".
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Credit
{
    [DataContract]
    public class TransactionForCreditingResponse
    {
        [DataMember(Name="transaction")]
        public TransactionForCrediting Transaction { get; set; }
    }
}
