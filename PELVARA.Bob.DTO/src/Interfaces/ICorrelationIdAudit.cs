/*
 * Pairs a Paymethod value with two external transaction identifier strings.
 */
using PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.Bob.DTO.Interfaces
{
    public interface ICorrelationIdAudit
    {
        Paymethod Paymethod { get; set; }

        string SwishId { get; set; }

        string NetsTransactionId { get; set; }
    }
}
