using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// The user's travel fund balance in minor currency units (öre); ToString gives it as a price.
    /// </summary>
    public class TravelFundBalance
    {
        public int Balance { get; }

        public TravelFundBalance(int balance)
        {
            Balance = balance;
        }

        public override string ToString() => Balance.ToDisplayPriceWithCurrency();
    }
}
