/*
 * Deprecated price kinds, explicitly numbered 0 to 6; referring to the type gives an obsolete
 * warning at compile time.
 */
using System;

namespace PELVARA.Api.DTO.Ticket
{
    [Obsolete("This has been deprecated")]
    public enum PriceType
    {
        Onboard = 0,
        Prepaid = 1,
        TravelFundCard = 2,
        TravelFundApp = 3,
        TravelFund = 4,
        PrepaidCard = 5,
        PrepaidApp = 6
    }
}
