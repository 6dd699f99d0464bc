/*
 * Reports the outcome of validating a voucher ticket batch as one boolean.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket.Response
{
    [DataContract]
    public class ValidateVoucherTicketBatchResponse
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }
    }
}
