/*
 * Obsolete payment methods with implicit values 0, 1 and 2 in declaration order.
 */
using System;

namespace PELVARA.Api.DTO.User {
    [Obsolete("This has been deprecated")]
    public enum PaymentMethod {
        CreditCard,
        TravelFund,
        Swish
    }
}
