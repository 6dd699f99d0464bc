/*
 * A response carrying only the inherited items and changedItems lists, with no fields of its own.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.ActivityLogging
{
    [DataContract]
    public class EmptyActivityLogResponse : BaseActivityResponse
    {
    }
}
