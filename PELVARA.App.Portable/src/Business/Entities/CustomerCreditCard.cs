/*
 * Holds the display fields of a card the user registered for payments, and converts the Bob.DTO
 * card shape into it through an explicit cast, so callers write (CustomerCreditCard)dto.
 */
namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A card the user registered for payments, as shown in the app.
    /// </summary>
    public class CustomerCreditCard
    {
        public string MaskedPan { get; set; }
        public string Issuer { get; set; }
        public int? Expiry { get; set; }
        public CreditCardType Type { get; set; }

        public static explicit operator CustomerCreditCard(Bob.DTO.CreditCard.CustomerCreditCard json)
        {
            // A null DTO casts to null instead of throwing.
            if (json == null) return null;
            return new CustomerCreditCard
            {
                MaskedPan = json.MaskedPan,
                Issuer = json.Issuer,
                Expiry = json.Expiry,
                Type = (CreditCardType)json.Type,
            };
        }
    }
}
