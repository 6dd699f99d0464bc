/*
 * Response to a ticket-purchase credit; its members all come from BaseActivityResponse.
 */
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Credit;

public class CreditTicketTransactionResponse : BaseActivityResponse
{
        
}
