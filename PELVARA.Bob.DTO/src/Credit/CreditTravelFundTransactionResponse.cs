/*
 * Response to a fund-transaction credit; its members all come from BaseActivityResponse.
 */
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit;

public class CreditTravelFundTransactionResponse : BaseActivityResponse
{

}
