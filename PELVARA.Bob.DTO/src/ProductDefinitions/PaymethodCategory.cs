/*
 * Obsolete pay method categories numbered 0 to 12; numbers differ from Paymethod, e.g. Voucher is
 * 10 here but 5 there.
 */
using System;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [Obsolete]
    public enum PaymethodCategory
    {
        Onboard = 0,
        Prepaid = 1,  // Old Credit Card
        TravelFundCard = 2,
        TravelFundApp = 3,
        TravelFund = 4,
        PrepaidCard = 5,
        PrepaidApp = 6,
        Cosmic = 7,
        Unknown = 8,
        None = 9,
        Voucher = 10,
        Swish = 11,
        Test = 12
    }
}
