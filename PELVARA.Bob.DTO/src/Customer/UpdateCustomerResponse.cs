/*
 * Response to a customer update; its members all come from BaseActivityResponse.
 */
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Customer;

public class UpdateCustomerResponse : BaseActivityResponse
{
        
}
