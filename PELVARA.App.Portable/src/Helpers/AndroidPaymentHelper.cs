using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Starts the payment of a ticket or of a travel-fund top-up on the phone. A Swish payment
    /// opens the Swish app, a card payment the card payment page in the browser; both come back
    /// to the app through the deep link of <see cref="PaymentAction"/> with the model's reference,
    /// where the purchase or top-up is completed. The travel fund pays a ticket at once.
    /// </summary>
    public class AndroidPaymentHelper
    {
        private static readonly Lazy<AndroidPaymentHelper> _instance = new Lazy<AndroidPaymentHelper>(() => new AndroidPaymentHelper());
        public static AndroidPaymentHelper Instance => _instance.Value;

        /// <summary>
        /// Raised when a payment could not be started or its purchase failed, so the pay button can
        /// be used again.
        /// </summary>
        public event EventHandler PaymentFailedEventHandler = delegate { };

        /// <summary>
        /// A Nets payment page for the app to show in its Nets web card, which watches for the page's
        /// return: the page, the payment's reference and the flow it belongs to.
        /// </summary>
        public event EventHandler<(string Url, string Reference, PaymentAction Action)> NetsPaymentPageEventHandler = delegate { };

        private AndroidPaymentHelper()
        {
            // A purchase that fails when it is completed frees the pay button as well.
            BellaTicketHelper.Instance.BuyTicketFailedEventHandler += (sender, args) => PaymentFailedEventHandler.Invoke(this, EventArgs.Empty);
        }

        public async Task BuyTicketWithSwish(BuyTicketModel model)
        {
            await StartTicketPaymentAsync(model, async (user, bearerToken) =>
            {
                var response = await PaymentOperations.SwishCreatePaymentRequestAsync(user, model.TotalPrice, model.OffersIds, model.StartOfValidity, model.Reference, model.ActivateNow, bearerToken).ConfigureAwait(false);
                model.CorrelationId = response.CorrelationId;
                model.SwishId = response.PaymentRequestToken;
                BellaTicketHelper.Instance.AddBuyTicketModel(model.Reference, model);
                await OpenSwishAsync(response.PaymentRequestToken, PaymentAction.BuyTicket.GetReturnUrl(model.Reference)).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public async Task BuyTicketWithNets(BuyTicketModel model)
        {
            await StartTicketPaymentAsync(model, async (user, bearerToken) =>
            {
                var response = await PaymentOperations.NetsCreatePaymentRequestAsync(user, model.TotalPrice, model.OffersIds, model.StartOfValidity, model.Reference, model.ActivateNow, bearerToken).ConfigureAwait(false);
                model.CorrelationId = response.CorrelationId;
                model.NetsTransactionId = response.CorrelationId;
                BellaTicketHelper.Instance.AddBuyTicketModel(model.Reference, model);
                NetsPaymentPageEventHandler.Invoke(this, (response.TerminalUrl, model.Reference, PaymentAction.BuyTicket));
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Pays from the travel fund and buys the ticket at once.
        /// </summary>
        public async Task BuyTicketWithTravelFund(BuyTicketModel model)
        {
            await StartTicketPaymentAsync(model, (user, bearerToken) => TravelFundHelper.Instance.CreateTicketTravelfundPayment(model)).ConfigureAwait(false);
        }

        public async Task FillTravelFundWithSwish(FillTravelFundModel model)
        {
            await StartFillPaymentAsync(model, async (user, bearerToken) =>
            {
                var response = await PaymentOperations.SwishCreatePaymentRequestAsync(user, model.FinalFillAmount, new int[0], null, model.Reference, false, bearerToken).ConfigureAwait(false);
                model.CorrelationId = response.CorrelationId;
                model.SwishId = response.PaymentRequestToken;
                TravelFundHelper.Instance.AddFillTravelFundModel(model.Reference, model);
                await OpenSwishAsync(response.PaymentRequestToken, PaymentAction.FillTravelFund.GetReturnUrl(model.Reference)).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public async Task FillTravelFundWithNets(FillTravelFundModel model)
        {
            await StartFillPaymentAsync(model, async (user, bearerToken) =>
            {
                var response = await PaymentOperations.NetsCreatePaymentRequestAsync(user, model.FinalFillAmount, new int[0], null, model.Reference, false, bearerToken).ConfigureAwait(false);
                model.CorrelationId = response.CorrelationId;
                model.NetsTransactionId = response.CorrelationId;
                TravelFundHelper.Instance.AddFillTravelFundModel(model.Reference, model);
                NetsPaymentPageEventHandler.Invoke(this, (response.TerminalUrl, model.Reference, PaymentAction.FillTravelFund));
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The Swish app's link for paying a payment request, with the link that brings the user
        /// back.
        /// </summary>
        public static string GetSwishUrl(string paymentRequestToken, string callbackUrl)
        {
            return $"swish://paymentrequest?token={Uri.EscapeDataString(paymentRequestToken ?? string.Empty)}&callbackurl={Uri.EscapeDataString(callbackUrl)}";
        }

        private static async Task OpenSwishAsync(string paymentRequestToken, string callbackUrl)
        {
            try
            {
                await Launcher.OpenAsync(GetSwishUrl(paymentRequestToken, callbackUrl)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                throw new SwishNotInstalledException();
            }
        }

        private async Task StartTicketPaymentAsync(BuyTicketModel model, Func<BellaUser, string, Task> pay)
        {
            try
            {
                var (user, bearerToken) = await GetPayingUserAsync().ConfigureAwait(false);
                if (string.IsNullOrEmpty(model.Reference)) model.Reference = Guid.NewGuid().ToString();
                await pay(user, bearerToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                var purchaseCount = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToUnixTimestamp();
                var message = e is BackendErrorException bex && !string.IsNullOrEmpty(bex.Message) ? bex.Message : Strings.errorTicketPurchaseFailed;
                var args = new BuyTicketFailedEventArgs(message, purchaseCount);
                ReportFailure(e, nameof(StartTicketPaymentAsync));
                BellaTicketHelper.Instance.OnBuyTicketFailedEvent(args);
            }
        }

        private async Task StartFillPaymentAsync(FillTravelFundModel model, Func<BellaUser, string, Task> pay)
        {
            try
            {
                var (user, bearerToken) = await GetPayingUserAsync().ConfigureAwait(false);
                if (string.IsNullOrEmpty(model.Reference)) model.Reference = Guid.NewGuid().ToString();
                await pay(user, bearerToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                ReportFailure(e, nameof(StartFillPaymentAsync));
            }
        }

        private static async Task<(BellaUser, string)> GetPayingUserAsync()
        {
            var user = BellaUserHelper.Instance.Get() ?? throw new GeneralErrorException(Error.NoUserRegistered);
            var bearer = await BearerService.GetOrSaveNewBearerForUser(user.UserId).ConfigureAwait(false);
            return (user, bearer.Token);
        }

        private void ReportFailure(Exception e, string memberName)
        {
            if (e is not ServiceCallFailedException && e is not BackendErrorException)
                AnalyticsHelper.Instance.SendException(GetType(), "Could not start the payment", e, false, memberName);
            PaymentFailedEventHandler.Invoke(this, EventArgs.Empty);
        }
    }
}
