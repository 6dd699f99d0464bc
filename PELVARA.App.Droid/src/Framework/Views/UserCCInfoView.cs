/*
 * Shows the user's stored payment card and lets them add or remove it. The view starts in a
 * loading state with only the spinner visible. The owner calls UpdateWithDataOnMainThread with the
 * card text and an optional error flag. That hides the spinner and shows either the card and a
 * remove button, or a no-card text and an add button. Adding fetches a redirect URL and pushes a
 * card registration fragment. Removing asks for confirmation, cancels the card in the background
 * and, on success, raises ReloadCCInfoEventHandler so the owner can fetch again and call the
 * update method.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using AndroidX.Lifecycle;
using Microsoft.Maui.ApplicationModel;
using LayoutInflater = Android.Views.LayoutInflater;
using Re = Resource;
using View = Android.Views.View;

namespace PELVARA.App.Droid.Framework.Views
{
	public class UserCCInfoView : LinearLayout
	{
		private readonly TextView _ccInfoTitle;
		private readonly TextView _ccInfoText;
		private readonly TextView _noCCText;
		private readonly TextView _ccError;

		private readonly StandardButton _removeCCBtn;
		private readonly CheckoutButton _addCCBtn;

		private readonly ProgressBar _loader;

		/// <summary>
		/// This starts as an empty delegate, so raising it with no owner attached does nothing.
		/// </summary>
		public EventHandler ReloadCCInfoEventHandler = (_, _) => { };

		public UserCCInfoView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LayoutInflater from = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			from.Inflate(Re.Layout.layout_user_cc_info, this, attachToRoot: true);

			FindViewById<TextView>(Re.Id.paymentInfoCardTitle).Text = Strings.PaymentInfoCardUserCCMainTitle;
			_ccInfoTitle = FindViewById<TextView>(Re.Id.ccInfoText);
			_ccInfoTitle.Text = Strings.PaymentInfoCardCCTitle;
			_ccInfoText = FindViewById<TextView>(Re.Id.ccInfo);
			_noCCText = FindViewById<TextView>(Re.Id.noCCText);
			_noCCText.Text = Strings.PaymentInfoCardUserNoCCText;
			_ccError = FindViewById<TextView>(Re.Id.ccError);
			_ccError.Text = Strings.PaymentInfoCardUserCCErrorText;

			_removeCCBtn = FindViewById<StandardButton>(Re.Id.paymentInfoCardRemoveButton);
			_removeCCBtn.Click += OnRemoveClicked;
			_removeCCBtn.Text = Strings.PaymentInfoCardUserRemoveCCButton;

			_addCCBtn = FindViewById<CheckoutButton>(Re.Id.paymentInfoCardAddCCButton);
			_addCCBtn.Click += OnAddClicked;
			_addCCBtn.Text = Strings.PaymentInfoCardUserCCAddButton;

			_loader = FindViewById<ProgressBar>(Re.Id.loader);
			// The view begins in the loading state until UpdateWithDataOnMainThread is called.
			HideAllAndOnlyShowLoader();
		}

		private void HideAllAndOnlyShowLoader()
		{
			_loader.Visibility = ViewStates.Visible;

			_ccInfoTitle.Visibility = ViewStates.Gone;
			_ccInfoText.Visibility = ViewStates.Gone;
			_noCCText.Visibility = ViewStates.Gone;
			_ccError.Visibility = ViewStates.Gone;

			_removeCCBtn.Visibility = ViewStates.Gone;
			_addCCBtn.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// This can be called from any thread, because all view changes are posted to the main
		/// thread.
		/// </summary>
		public void UpdateWithDataOnMainThread(string ccInfo, bool? error)
		{
            MainThread.BeginInvokeOnMainThread(() => 
			{
				_loader.Visibility = ViewStates.Gone;
				// The error label is shown only when error is true. Both null and false hide it.
				_ccError.Visibility = error == null ? ViewStates.Gone : (error.Value ? ViewStates.Visible : ViewStates.Gone);
				var ccInfoNullOrEmpty = string.IsNullOrEmpty(ccInfo);
				_ccInfoText.Text = ccInfo;
				// Example: an empty or null ccInfo hides the card title, the card text and the
				// remove button, and shows the no-card text and the add button. Any non-empty
				// ccInfo does the opposite.
				var visibleWhenNotEmpty = ccInfoNullOrEmpty ? ViewStates.Gone : ViewStates.Visible;
				var visibleWhenEmpty = ccInfoNullOrEmpty ? ViewStates.Visible : ViewStates.Gone;
					
				_ccInfoTitle.Visibility = visibleWhenNotEmpty;
				_ccInfoText.Visibility = visibleWhenNotEmpty;
				_removeCCBtn.Visibility = visibleWhenNotEmpty;
				_noCCText.Visibility = visibleWhenEmpty;
				_addCCBtn.Visibility = visibleWhenEmpty;
			});
		}

		private async void OnAddClicked(object sender, EventArgs e)
		{
			try
			{
				NavigationManager navigationManager = NavigationHelper.NavigationManager;
				navigationManager.ShowLoaderModal(Strings.wait, "");
				// ConfigureAwait(false) lets the continuation run off the main thread, which is
				// why Show is posted through BeginInvokeOnMainThread.
				string redirectUrl = await BellaUserHelper.Instance.BeginRegisterCreditCard().ConfigureAwait(false);
				RegisterNetsCardFragment card = new(redirectUrl);
				MainThread.BeginInvokeOnMainThread(() => navigationManager.Show(card, true, sender));
			}
			catch (Exception ex)
			{
				// The common handler gets the first chance to show a message. Otherwise a
				// try-again error is shown.
				if (!CommonExceptionHandler.HandleCommonExceptionMsg(NavigationHelper.NavigationManager, ex))
				{
					NavigationHelper.NavigationManager.ShowErrorModal(Strings.SharedTryAgainError);
				}
			}
			finally
			{
				// The loader is hidden whether the request succeeds or fails.
				NavigationHelper.NavigationManager.HideLoaderModal();
			}
		}

		private async void OnRemoveClicked(object sender, EventArgs e)
		{
			NavigationHelper.NavigationManager.ShowConfirmModal(
				Strings.PaymentInfoCardUserRemoveConfirmationModalTitle,
				Strings.PaymentInfoCardUserRemoveConfirmationModalText,
				async (o, i) =>
				{
					FireAndForget.FireAndForgetSafeAsync(CancelCC(), typeof(UserCCInfoView), false);
				});
		}

		private async Task CancelCC()
		{
			try
			{
				NavigationManager navigationManager = NavigationHelper.NavigationManager;
				navigationManager.ShowLoaderModal(Strings.wait, "");

				// A true result raises the reload event so the owner can refresh the card data.
				// False shows the unregistered-card error.
				var cancel = await BellaUserHelper.Instance.CancelCreditCard();
				if (cancel)
				{
					// The event is raised with null event args.
					this.ReloadCCInfoEventHandler?.Invoke(this, null);
				}
				else
				{
					navigationManager.ShowErrorModal(Strings.creditCardUnregisteredError);
				}
			}
			catch (Exception e)
			{
				// Any exception shows the same message as a false result.
				NavigationHelper.NavigationManager.ShowErrorModal(Strings.creditCardUnregisteredError);
			}
		}
	}
}
