/*
 * Deprecated price classes; referring to this type gives an obsolete compiler warning.
 */
using System;

namespace PELVARA.Api.DTO.Ticket
{
    [Obsolete("This has been deprecated")]
    public enum PriceClassType
    {
        Unknown = 0,
        Adult = 1,
        Youth = 2,
        ArlandaFee = 3
    }
}
