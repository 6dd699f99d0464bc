/*
 * Shows one subscription and lets the user cancel it. The constructor inflates the layout, caches
 * the value views and row wrappers, sets the fixed titles and wires the cancel button.
 * SetFinalSubscriptionData fills the values and picks rows by state. An active subscription shows
 * price, next start and next payment. Any other state shows the last payment, cancellation date
 * and reason. The cancel button opens a confirmation modal whose callback starts
 * CancelSubscription in the background. That method uses the id stored by
 * SetFinalSubscriptionData, so data must be set before a cancel can target a subscription.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using NavigationHelper = PELVARA.App.Droid.Utilities.NavigationHelper;
using AndroidX.Lifecycle;
using Microsoft.Extensions.Logging;
using IconHeader = PELVARA.App.Droid.Framework.Views.Static.IconHeader;
using LayoutInflater = Android.Views.LayoutInflater;
using Re = Resource;
using View = Android.Views.View;
using Unit = PELVARA.App.Portable.Business.Enums.Unit;
using SubscriptionState = PELVARA.Bob.DTO.Subscription.SubscriptionState;

namespace PELVARA.App.Droid.Framework.Views
{
	public class SubscriptionInformationLayout : LinearLayout
	{
        /// <summary>
        /// This holds the correlation id from the last SetFinalSubscriptionData call. It is null
        /// until then and is what CancelSubscription sends to the service.
        /// </summary>
        private string _subscriptionID;

		private readonly TextView _validityText;

		private readonly TextView _priceText;

		private readonly TextView _nextTicketStartDateText;

		private readonly TextView _nextScheduledPaymentDateText;
		
		private readonly TextView _lastPaymentDateText;

		private readonly TextView _cancellationDateText;

		private readonly TextView _cancellationReasonText;

		private readonly TextView _creditCardText;
		private readonly TextView _emailText;
		private readonly TextView _cancelledTitle;

		private readonly LinearLayout _priceWrapper;

		private readonly LinearLayout _nextTicketStartDateWrapper;

		private readonly LinearLayout _nextScheduledPaymentDateWrapper;

		private readonly LinearLayout _lastPaymentDateWrapper;

		private readonly LinearLayout _cancellationDateWrapper;

		private readonly LinearLayout _cancellationReasonWrapper;

		private readonly LinearLayout _bottomLayout;

		/// <summary>
		/// This divider is hidden for subscriptions that are not active.
		/// </summary>
		private readonly View _lastDiv;

		private readonly StandardButton _cancelSubscriptionBtn;

        private readonly IconHeader _iconHeader;

		public SubscriptionInformationLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LayoutInflater from = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			from.Inflate(Re.Layout.activeSubscription, this, attachToRoot: true);

            _iconHeader = FindViewById<IconHeader>(Re.Id.iconHeader);

            _validityText = FindViewById<TextView>(Re.Id.subscriptionValidity);

			_priceText = FindViewById<TextView>(Re.Id.priceData);

			_nextTicketStartDateText = FindViewById<TextView>(Re.Id.nextStartData);

			_nextScheduledPaymentDateText = FindViewById<TextView>(Re.Id.nextPaymentData);

			_lastPaymentDateText = FindViewById<TextView>(Re.Id.lastPaymentData);

			_cancellationDateText = FindViewById<TextView>(Re.Id.cancelDateData);

			_cancellationReasonText = FindViewById<TextView>(Re.Id.cancelReasonData);

			_creditCardText = FindViewById<TextView>(Re.Id.cardInfoData);
			_emailText = FindViewById<TextView>(Re.Id.emailInfoData);

			_lastDiv = FindViewById<View>(Re.Id.divider_nextPaymentDate);

			_bottomLayout = FindViewById<LinearLayout>(Re.Id.bottomWrapper);

			_cancelSubscriptionBtn = FindViewById<StandardButton>(Re.Id.cancelSubscription);

			_cancelledTitle = FindViewById<TextView>(Re.Id.cancelledTitle);

			// This title text is fixed here. SetFinalSubscriptionData only hides it, for active
			// subscriptions.
			_cancelledTitle.Text = Strings.TicketSubscriptionCanceledTitle;

			_priceWrapper = FindViewById<LinearLayout>(Re.Id.priceWrapper);

			_nextTicketStartDateWrapper = FindViewById<LinearLayout>(Re.Id.nextStartWrapper);

			_nextScheduledPaymentDateWrapper = FindViewById<LinearLayout>(Re.Id.nextPaymentWrapper);

			_lastPaymentDateWrapper = FindViewById<LinearLayout>(Re.Id.lastPaymentWrapper);

			_cancellationDateWrapper = FindViewById<LinearLayout>(Re.Id.cancelDateWrapper);

			_cancellationReasonWrapper = FindViewById<LinearLayout>(Re.Id.cancelReasonWrapper);
            
			FindViewById<TextView>(Re.Id.subscriptionValidityTitle).Text =
				Strings.TicketSubscriptionValidityTitle;

			FindViewById<TextView>(Re.Id.priceTitle).Text = Strings.TicketSubscriptionPriceTitle;

			FindViewById<TextView>(Re.Id.nextStartTitle).Text =
				Strings.TicketSubscriptionNextTicketStartTitle;

			FindViewById<TextView>(Re.Id.nextPaymentTitle).Text = Strings.TicketSubscriptionNextPaymentTitle;

			FindViewById<TextView>(Re.Id.lastPaymentTitle).Text = Strings.TicketSubscriptionLastPaymentTitle;

			FindViewById<TextView>(Re.Id.cancelDateTitle).Text = Strings.TicketSubscriptionCancelDateTitle;

			FindViewById<TextView>(Re.Id.cancelReasonTitle).Text =
				Strings.TicketSubscriptionCancelReasonTitle;

			FindViewById<TextView>(Re.Id.cardInfoTitle).Text = Strings.TicketSubscriptionCardTitle;
			FindViewById<TextView>(Re.Id.emailInfoTitle).Text = Strings.TicketSubscriptionEmailTitle;

			// The click handler is attached once, in the constructor, so repeated data updates do
			// not stack handlers.
			_cancelSubscriptionBtn.Click += OnCancelSubscriptionBtnClicked;
			_cancelSubscriptionBtn.Text =
					Strings.TicketSubscriptionCancelButton;
		}

		public void SetFinalSubscriptionData(Subscription sub)
		{
			_subscriptionID = sub.CorrelationId;

            _iconHeader.FindViewById<TextView>(Re.Id.iconHeader_title).Text = sub.ProductCategory.Name;
            // The category's IconId is mapped to a drawable through ToTicketIconResource.
            _iconHeader.FindViewById<ImageView>(Re.Id.iconHeader_icon).SetImageResource(sub.ProductCategory.IconId.ToTicketIconResource());

            _validityText.Text = sub.GetValidityString();
            // Only the first item of the card-info tuple is displayed.
            _creditCardText.Text = sub.CustomerCreditCard.GetCreditCardInfo().Item1;
            _emailText.Text = sub.CustomerEmail;

            // Every state other than Active takes the else branch. Neither branch makes a row
            // visible again, so rows hidden by one call stay hidden after a later call.
            if(sub.State == SubscriptionState.Active)
            {
                _priceText.Text = sub.GetPriceString();
                _nextTicketStartDateText.Text = sub.PlannedStartOfValidity.ToSwedishDateTimeLongFormat();
                _nextScheduledPaymentDateText.Text = sub.NextScheduledOrderDate.ToSwedishDateTimeLongFormat();

                _cancellationDateWrapper.Visibility = ViewStates.Gone;
                _cancellationReasonWrapper.Visibility = ViewStates.Gone;
                _cancelledTitle.Visibility = ViewStates.Gone;
            }
            else
            {
                _bottomLayout.SetBackgroundResource(Re.Drawable.activeBackgroundDiv);
                // For a subscription that is not active, the same NextScheduledOrderDate that an
                // active one shows as the next payment is shown as the last payment date.
                _lastPaymentDateText.Text = sub.NextScheduledOrderDate.ToSwedishDateTimeLongFormat();
                // When CanceledDate is null, the text is set to null rather than a formatted date.
                _cancellationDateText.Text = sub.CanceledDate?.ToSwedishDateTimeLongFormat();
                _cancellationReasonText.Text = sub.CancellationReason;

                _priceWrapper.Visibility = ViewStates.Gone;
                _nextTicketStartDateWrapper.Visibility = ViewStates.Gone;
                _nextScheduledPaymentDateWrapper.Visibility = ViewStates.Gone;
                _cancelSubscriptionBtn.Visibility = ViewStates.Gone;
                _lastDiv.Visibility = ViewStates.Gone;

            }
		}

		private async void OnCancelSubscriptionBtnClicked(object sender, EventArgs e)
		{
			// Cancellation starts only from the callback passed to this confirmation modal.
			NavigationHelper.NavigationManager.ShowConfirmModal(Strings.TicketSubscriptionActiveSubscriptionCancelConfirmationModalTitle,
				Strings.TicketSubscriptionActiveSubscriptionCancelConfirmationModalText,
				async (o, i) =>
				{
					// The task is handed to FireAndForgetSafeAsync rather than awaited, so the
					// modal callback returns at once.
					FireAndForget.FireAndForgetSafeAsync(CancelSubscription(), typeof(UserCCInfoView), false);
				});
		}

		private async Task CancelSubscription()
		{
			NavigationManager navigationManager = NavigationHelper.NavigationManager;
			try
			{
                navigationManager.ShowLoaderModal(Strings.wait, "");

                var sub = await SubscriptionService.Instance.CancelSubscription(_subscriptionID);

                // The service returns a bool. True shows a success message whose callback pops
                // every navigation entry. False shows the generic unknown error.
                if (sub)
				{
					navigationManager.ShowMessageModal(Strings.TicketSubscriptionActiveSubscriptionCancelSuccessfulTitle,
						Strings.TicketSubscriptionActiveSubscriptionCancelSuccessfulText,
						(_,_) => navigationManager.PopAll());
				}
				else
				{
					NavigationHelper.NavigationManager.ShowErrorModal(Strings.errorUnknown);
				}
			}
			catch (Exception e)
			{
				// The failure is logged first. The generic unknown error is shown only when the
				// common handler reports that it did not handle the exception.
				DiagnosticManager.Instance.SendException(typeof(SubscriptionInformationLayout), "Could not cancel subscription", e, false,
					$"{nameof(CancelSubscription)}");
				if (!CommonExceptionHandler.HandleCommonExceptionMsg(NavigationHelper.NavigationManager, e))
				{
					NavigationHelper.NavigationManager.ShowErrorModal(Strings.errorUnknown);
				}
			}
		}
	}
}
