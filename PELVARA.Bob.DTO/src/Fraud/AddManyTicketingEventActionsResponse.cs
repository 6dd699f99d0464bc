/*
 * Empty response that declares no data members, so nothing is serialized.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class AddManyTicketingEventActionsResponse
    {

    }
}
