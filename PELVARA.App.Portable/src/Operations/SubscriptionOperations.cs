/*
 * Calls the subscription endpoints of the API to start a purchase, complete it, cancel it and list
 * the user's subscriptions. Each method builds a URL from Constants.Instance.ApiUrlBase, wraps its
 * request through CreateBellaRequestForUserAsync for the given user, and posts it with
 * Rest.PostAsync. Complete and cancel identify the purchase by a correlation ID. Cancel sends no
 * bearer token, unlike the other three. Results that are subscriptions are turned into the app's
 * Subscription entity by an explicit cast.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.Subscription;
using static PELVARA.App.Portable.Utilities.Rest;
using BellaProduct = PELVARA.Bob.DTO.BellaProduct;
using Subscription = PELVARA.App.Portable.Business.Entities.Subscription;

namespace PELVARA.App.Portable.Operations
{
	public class SubscriptionOperations : BaseOperations
	{
		public static async Task<InitiateSubscriptionCreationResponse> InitiateSubscriptionPurchase(BellaUser user, string bearerToken, int amount100, string eMail, BellaProduct.Paymethod paymethod, List<int> productOfferIds, string reference)
		{
			var request = new InitiateSubscriptionCreationRequest
			{
				BearerToken = bearerToken,
				Paymethod = paymethod,
				Amount100 = amount100,
				CustomerEmail = eMail,
				ProductOfferIds = productOfferIds,
				Reference = reference
			};
			// Amount100 is passed through unchanged, so the caller supplies the amount in
			// hundredths.
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
			{
				Path = "api/v1/subscription/initiate"
			}.ToString();
			var bellaReq = await CreateBellaRequestForUserAsync(user, request);
			// ConfigureAwait(false) lets the code after the post resume off the captured context.
			// The await for the wrapped request above does not set it.
			var r = await PostAsync<InitiateSubscriptionCreationResponse>(uri, bellaReq).ConfigureAwait(false);
			return r;
		}

		public static async Task<Subscription> CompleteSubscriptionPurchase(BellaUser user, string bearerToken, string corrID)
		{
			var request = new CompleteSubscriptionCreationRequest
			{
                BearerToken = bearerToken,
                CorrelationId = corrID
            };
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
			{
				Path = "api/v1/subscription/complete"
			}.ToString();
			var bellaReq = await CreateBellaRequestForUserAsync(user, request);
			var r = await PostAsync<Bob.DTO.Subscription.Subscription>(uri, bellaReq).ConfigureAwait(false);
			// The explicit conversion on the Subscription entity maps the DTO the server returns.
			return (Subscription)r;
		}
		public static async Task<CancelSubscriptionResponse> CancelSubscription(BellaUser user, string corrID)
		{
			var request = new CancelSubscriptionRequest()
        {
				CorrelationId = corrID
            };
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
    {
				Path = "api/v1/subscription/cancel"
    }.ToString();
			var bellaReq = await CreateBellaRequestForUserAsync(user, request);
			var r = await PostAsync<CancelSubscriptionResponse>(uri, bellaReq).ConfigureAwait(false);
			return r;
		}

		public static async Task<IEnumerable<Subscription>> GetSubscriptionsForUserAsync(BellaUser user, string bearerToken)
		{
			var request = new GetSubscriptionsRequest()
			{
				BearerToken = bearerToken,
			};
			var uri = new UrlBuilder(Constants.Instance.ApiUrlBase)
			{
				Path = "api/v1/subscription"
			}.ToString();
			var bellaReq = await CreateBellaRequestForUserAsync(user, request);
			var r = await PostAsync<IEnumerable<Bob.DTO.Subscription.Subscription>>(uri, bellaReq).ConfigureAwait(false);
			// Select is lazy, so each cast runs again every time the caller enumerates the result.
			// A null response throws here.
			return r.Select(s => (Subscription)s);
		}

	}
}
