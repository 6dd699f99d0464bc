using System;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using PELVARA.Bob.DTO.Subscription;
using DtoPaymethod = PELVARA.Bob.DTO.BellaProduct.Paymethod;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Card (Nets) payments that are started here and finished on the card payment page.
    /// </summary>
    public class NetsHelper
    {
        private static readonly Lazy<NetsHelper> _instance = new Lazy<NetsHelper>(() => new NetsHelper());
        public static NetsHelper Instance => _instance.Value;

        private NetsHelper()
        {
        }

        /// <summary>
        /// Starts a card-paid subscription for the chosen offers; the response names the payment
        /// page and the correlation id that completes the purchase.
        /// </summary>
        public async Task<InitiateSubscriptionCreationResponse> CreateSubscriptionPaymentRequest(BuySubscriptionModel model, BellaUser user, string bearerToken)
        {
            if (!model.IsValid)
                throw new InvalidOperationException("The subscription is not ready to be bought: e-mail, traveller, price and terms are needed.");

            var reference = Guid.NewGuid().ToString();
            return await SubscriptionOperations.InitiateSubscriptionPurchase(user, bearerToken, model.TotalAmount100, model.EmailAdress, DtoPaymethod.Nets, model.OfferIDs, reference).ConfigureAwait(false);
        }
    }
}
