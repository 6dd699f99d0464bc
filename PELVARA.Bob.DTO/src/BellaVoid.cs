/*
 * Memberless data contract, usable as the T of BellaRequest or BellaResponse when nothing is
 * carried.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO
{
    [DataContract]
    public class BellaVoid
    {
    }
}
