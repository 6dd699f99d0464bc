/*
 * Shows the user's current ticket subscription and lets them start a new one. OnCreateView binds
 * the layout views and starts LoadSubscription without awaiting it. LoadSubscription toggles the
 * spinner through LoadingState and passes the result to UpdateUI, which chooses between the
 * no-subscription, active and other-state layouts. Both UI helpers post their work to the main
 * thread because they are called after awaits. The start button fetches the subscription products
 * and opens the new-subscription card for the first one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using SubscriptionState = PELVARA.Bob.DTO.Subscription.SubscriptionState;


namespace PELVARA.App.Droid.Cards
{
	public class TicketSubscriptionCardFragment : BaseCardFragment
	{
		private TextView _extraNoSubscriptionText;
		private TextView _statusHeader;
		private PELVARA.App.Droid.Framework.Views.SubscriptionInformationLayout _subscriptionInfoView;
		private LinearLayout _contentWrapper;
		private ProgressBar _loader;
		private PELVARA.App.Droid.Framework.Views.Buttons.CheckoutButton _startSubscriptionButton;

		public TicketSubscriptionCardFragment()
		{
			Title = Strings.TicketSubscriptionCardHeader;
			IsMovable = true;
			IsMaximized = false;
		}


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(PELVARA.App.Droid.Resource.Layout.card_ticket_subscription, container, false);

			_contentWrapper = view.FindViewById<LinearLayout>(PELVARA.App.Droid.Resource.Id.subscription_overview_content_overview);
			_loader = view.FindViewById<ProgressBar> (PELVARA.App.Droid.Resource.Id.card_ticket_backgrounds);

			_subscriptionInfoView = view.FindViewById<PELVARA.App.Droid.Framework.Views.SubscriptionInformationLayout>(PELVARA.App.Droid.Resource.Id.view_finished_subscription);
			_statusHeader = view.FindViewById<TextView> (PELVARA.App.Droid.Resource.Id.ticketSubscriptionStatus);
			_startSubscriptionButton = view.FindViewById<PELVARA.App.Droid.Framework.Views.Buttons.CheckoutButton> (PELVARA.App.Droid.Resource.Id.ticket_subscription_start_subscription_button);
			_extraNoSubscriptionText = view.FindViewById<TextView> (PELVARA.App.Droid.Resource.Id.ticket_subscription_no_subscription_text);

			_startSubscriptionButton.Click += OnStartSubscriptionButtonClicked;
			_startSubscriptionButton.Text = Strings.TicketSubscriptionStartButton;

			var noSubscriptionInfo = view.FindViewById<TextView>(PELVARA.App.Droid.Resource.Id.ticket_subscription_no_subscription_info);
			noSubscriptionInfo.Text = Strings.TicketSubscriptionNoActiveSubscriptionInfoText;

			_extraNoSubscriptionText.Text = Strings.TicketSubscriptionNoActiveSubscriptionExtraText;

			// Started without awaiting, so the view is returned at once and the spinner covers the
			// content until the fetch ends.
			FireAndForget.FireAndForgetSafeAsync(LoadSubscription(), GetType());

			return view;
		}

		private void LoadingState(bool isLoading)
		{
			MainThread.BeginInvokeOnMainThread(() =>
			{
				if(isLoading)
				{
					_contentWrapper.Visibility = ViewStates.Gone;
					_loader.Visibility = ViewStates.Visible;
				}
				else
				{
					_contentWrapper.Visibility = ViewStates.Visible;
					_loader.Visibility = ViewStates.Gone;
				}
			});
		}

		private async Task LoadSubscription()
		{
			try
			{
				LoadingState(true);
				// UpdateUI treats a null result as having no subscription.
				var sub = await SubscriptionService.Instance.GetImportantSubscription();

				UpdateUI(sub);
			}
			catch (Exception e)
			{
				// On failure every card is popped before the message is shown. The exception is
				// reported whether or not the common handler dealt with it.
				NavigationManager.PopAll();

				if (!CommonExceptionHandler.HandleCommonExceptionMsg(PELVARA.App.Droid.Utilities.NavigationHelper.NavigationManager, e))
				{
					NavigationManager.ShowErrorModal(Strings.SharedTryAgainError);
				}

				DiagnosticManager.Instance.SendException(GetType(), "Could not load subscriptions", e);
			}
			finally
			{
				// Runs after failures too, so the content wrapper does not stay hidden behind the
				// spinner.
				LoadingState(false);
			}
		}

		private void UpdateUI(Subscription sub)
		{
			MainThread.BeginInvokeOnMainThread(() =>
			{
				// With no subscription, the details view is hidden and the start button and extra
				// explanation are shown.
				if(sub == null)
				{
					_statusHeader.Text = Strings.TicketSubscriptionNoActiveSubscriptionTitle;
					_startSubscriptionButton.Visibility = ViewStates.Visible;
					_extraNoSubscriptionText.Visibility = ViewStates.Visible;
					_subscriptionInfoView.Visibility = ViewStates.Gone;
					return;
				}

				_subscriptionInfoView.SetFinalSubscriptionData(sub);
				_extraNoSubscriptionText.Visibility = ViewStates.Gone;

				// An active subscription hides the start button. Any other state keeps the
				// no-active header and leaves the button's visibility as it was, while the details
				// view still gets the subscription data.
				if(sub.State == SubscriptionState.Active)
				{
					_statusHeader.Text = Strings.TicketSubscriptionHaveActiveSubscriptionTitle;
					_startSubscriptionButton.Visibility = ViewStates.Gone;
					return;
				}

				_statusHeader.Text = Strings.TicketSubscriptionNoActiveSubscriptionTitle;
			});
		}

		/// <summary>
		/// This is an async void event handler. Its exceptions are caught below, so none escape to
		/// the caller.
		/// </summary>
		private async void OnStartSubscriptionButtonClicked(object sender, EventArgs e)
		{
			try
			{
				NavigationManager.ShowLoaderModal(Strings.wait, "");

				var products = await PredefinedProductsHelper.Instance.GetSubscriptionProductsAsync();
				// Only the first subscription product is offered.
				var product = products?.FirstOrDefault ();

				NavigationManager.Show(NewTicketSubscriptionCardFragment.CreateNewTicketSubscriptionCardFragment(
					product.Id), true, sender);
			}
			catch (Exception ex)
			{
				var handled = CommonExceptionHandler.HandleCommonExceptionMsg(PELVARA.App.Droid.Utilities.NavigationHelper.NavigationManager, ex);
				if (!handled)
				{
					DiagnosticManager.Instance.SendException(GetType(), "Error on start subscription onclick", ex);
					NavigationManager.ShowErrorModal(Strings.SharedTryAgainError);
				}
			}
			finally
			{
				// Hides the loader shown above on both success and failure.
				NavigationManager.HideLoaderModal();
			}
		}

		public override void OnCardShow()
		{
			base.OnCardShow();
			SetScreenAnalytics(AnalyticsConstants.Screen.SubscriptionDetails, Class.SimpleName);
		}
	}
}
