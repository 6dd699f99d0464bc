/*
 * Starts payments and manages stored cards through the backend. Every call wraps its payload with
 * CreateBellaRequestForUserAsync for the given BellaUser and posts it through Rest to a path under
 * Constants.Instance.ApiUrlBase. Swish, travel fund and Nets payments share the same fields:
 * amount, product offer ids, optional start of validity, reference and an activate-now flag. Swish
 * and Nets also carry a bearer token. The card calls cover registration, confirmation, listing and
 * cancellation, and the caller supplies the full request for most of them. Awaits use
 * ConfigureAwait(false), so continuations may run off the caller's context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.CreditCard;
using PELVARA.Bob.DTO.Nets;
using PELVARA.Bob.DTO.Swish;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.App.Portable.Operations
{
    public class PaymentOperations : BaseOperations
    {
        public static async Task<SwishCreatePaymentResponseV2> SwishCreatePaymentRequestAsync(BellaUser bellaUser, int amountSek, IList<int> productOfferIds, DateTime? startOfValidity, string reference, bool activateNow, string bearerToken)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v3/payment/swish"
            };

            // Amount100 is a string in the Swish request, so the amount is sent as its decimal
            // text; for example, 250 becomes "250". The value is not scaled here, so the caller
            // must pass it in the unit Amount100 expects.
            SwishCreatePaymentRequestV3 swishCreatePaymentRequest = new SwishCreatePaymentRequestV3
            {
                Amount100 = amountSek.ToString(),
                ProductIds = productOfferIds,
                StartOfValidity = startOfValidity,
                Reference = reference,
                ActivateNow = activateNow,
                BearerToken = bearerToken
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(bellaUser, swishCreatePaymentRequest);

            var r = await Rest.PostAsync<SwishCreatePaymentResponseV2>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        public static async Task<TravelFundCreatePaymentResponse> TravelfundCreatePaymentRequestAsync(BellaUser bellaUser, int amountSek, IList<int> productOfferIds, DateTime? startOfValidity, string reference, bool activateNow)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/payment/travelfund"
            };

            // Has the same fields as the Swish request except the bearer token. Amount100 takes
            // the int directly rather than its text.
            var travelfundCreatePaymentRequest = new TravelFundCreatePaymentRequest
            {
                Amount100 = amountSek,
                ProductIds = productOfferIds,
                StartOfValidity = startOfValidity,
                Reference = reference,
                ActivateNow = activateNow,
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(bellaUser, travelfundCreatePaymentRequest);

            var r = await Rest.PostAsync<TravelFundCreatePaymentResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        /// <summary>
        /// Returns no reply because the non-generic post is used, but a failed post still throws at
        /// the caller's await. The correlation id is the only payload field.
        /// </summary>
        public static async Task FillTravelFundAsync(BellaUser user, string correlationId)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/travelfund/fill"
            };

            var payload = new AddFundsRequestV3
            {
                CorrelationId = correlationId
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, payload);

            await Rest.PostAsync(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);
        }

        public static async Task<NetsCreatePaymentResponseV2> NetsCreatePaymentRequestAsync(BellaUser bellaUser, int amountSek, IList<int> productOfferIds, DateTime? startOfValidity, string reference, bool activateNow, string bearerToken)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v3/payment/nets"
            };

            // Mirrors the Swish request, including the bearer token, but Amount100 is an int here
            // rather than a string.
            NetsCreatePaymentRequestV3 netsCreatePaymentRequest = new NetsCreatePaymentRequestV3
            {
                Amount100 = amountSek,
                ProductIds = productOfferIds,
                StartOfValidity = startOfValidity,
                Reference = reference,
                ActivateNow = activateNow,
                BearerToken = bearerToken
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(bellaUser, netsCreatePaymentRequest);

            var r = await Rest.PostAsync<NetsCreatePaymentResponseV2>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        /// <summary>
        /// The caller builds the CreditCardRegRequest. This method adds only the user wrapping and
        /// the URL, then returns the backend's CreditCardRegResponseV2 as received.
        /// </summary>
        public static async Task<CreditCardRegResponseV2> GetCCRegUrlAsync(BellaUser user, CreditCardRegRequest creditCardRegRequest)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/creditcard/register"
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, creditCardRegRequest);

            var r = await Rest.PostAsync<CreditCardRegResponseV2>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        /// <summary>
        /// The confirm request is passed through unchanged, in the same way as registration, and
        /// the reply is returned without checks.
        /// </summary>
        public static async Task<CreditCardConfirmResponse> ConfirmCCRegAsync(BellaUser user, CreditCardConfirmRequestV2 creditCardConfirmRequestV2)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/creditcard/confirm"
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, creditCardConfirmRequestV2);

            var r = await Rest.PostAsync<CreditCardConfirmResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }

        /// <summary>
        /// The cards the user has stored with the backend (travel card and subscription card).
        /// </summary>
        public static async Task<List<PELVARA.Bob.DTO.CreditCard.CustomerCreditCard>> GetCreditCardsAsync(BellaUser user)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v1/creditcard/get"
            };

            // BellaVoid is the payload, so the card list depends only on which user the request is
            // built for.
            var bellaRequest = await CreateBellaRequestForUserAsync(user, new BellaVoid());

            var r = await Rest.PostAsync<List<PELVARA.Bob.DTO.CreditCard.CustomerCreditCard>>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            // A null reply is replaced by an empty list, so callers can enumerate the result
            // without a null check.
            return r ?? new List<PELVARA.Bob.DTO.CreditCard.CustomerCreditCard>();
        }

        public static async Task<CreditCardCancelationResponse> CancelCreditcardAsync(BellaUser user, CreditCardCancelationRequest creditCardCancelationRequest)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/bella/cc/cancel"
            };

            // The cancelation request comes from the caller as given. As with the other card
            // calls, only the user wrapping and URL are added here.
            var bellaRequest = await CreateBellaRequestForUserAsync(user, creditCardCancelationRequest);

            var r = await Rest.PostAsync<CreditCardCancelationResponse>(urlBuilder.ToString(), bellaRequest).ConfigureAwait(false);

            return r;
        }
    }
}
