/*
 * Hosts the Nets payment web view for starting a ticket subscription and finishes the purchase
 * when the page reports back. The constructor passes the initiation result to the web card base,
 * keeps the correlation id and installs a NetsWebViewClient that calls back through
 * INetsWebViewOwner. On an Ok result, CloseWeb completes the purchase on the server, refreshes
 * tickets in the background and shows a confirmation that pops all cards. Any other result is
 * reported as a NetsException, closes the card and shows an error.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO.Subscription;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using AndroidResult = Android.App.Result;


namespace PELVARA.App.Droid.Cards
{
	public class StartSubscriptionNetsCardFragment : AbstractWebCardFragment, INetsWebViewOwner
	{
		/// <summary>
		/// Identifies this purchase to the server when CloseWebAsync completes it.
		/// </summary>
		private string _correlationID;

		public StartSubscriptionNetsCardFragment(
			InitiateSubscriptionCreationResponse initiateInfo)
			: base(initiateInfo.Result)
		{
			_correlationID = initiateInfo.CorrelationId;

			IsMovable = false;
			IsMaximized = false;

			Title = Strings.CreateTicketSubscriptionNetsHeader;

			WebClient = new NetsWebViewClient(this);
		}

		public override void OnCardShow()
		{
			// DOM storage and database support are turned on before the base class's OnCardShow
			// runs at the end of this method.
			_webView.Settings.DomStorageEnabled = true;
			_webView.Settings.DatabaseEnabled = true;

			// ReSharper disable once InconsistentNaming
			int SDK_INT = (int)global::Android.OS.Build.VERSION.SdkInt;
			// Below API level 19 the web database path is set explicitly to the app's own
			// databases folder.
			if(SDK_INT < 19)
			{
				_webView.Settings.DatabasePath = "/data/data/" + _webView.Context.PackageName + "/databases/";
			}

			SetScreenAnalytics(AnalyticsConstants.Screen.CreditCheckoutNetsAwaitPayment, Class.SimpleName);

			base.OnCardShow();
		}

		public void StartActivityFromIntent(Intent intent, int responseCode)
		{
			(Activity as Activity).StartActivityForResult(intent, responseCode);
		}

		protected async Task CloseWebAsync()
		{
			try
			{
				NavigationManager.ShowLoaderModal(Strings.waitForNets, "");

				await SubscriptionService.Instance.CompleteSubscriptionPurchase(_correlationID);
				// The ticket refresh is not awaited, so the confirmation modal is not held up by
				// it.
				FireAndForget.FireAndForgetSafeAsync(BellaTicketHelper.Instance.GetAllTickets(true), GetType());

				NavigationManager.ShowMessageModal(Strings.CreateTicketSubscriptionPurchaseCompleteModalTitle, Strings.CreateTicketSubscriptionPurchaseCompleteModalText, (s, e) => NavigationManager.PopAll());
			}
			catch (Exception e)
			{
				// Closes the card before error handling. The loader is hidden in finally on both
				// paths.
				NavigationManager.Pop();
				var handled = CommonExceptionHandler.HandleCommonExceptionMsg(
					PELVARA.App.Droid.Utilities.NavigationHelper.NavigationManager, e);

				if (!handled)
				{
					DiagnosticManager.Instance.SendException(GetType(), "Error when completing SubscriptionPurchase", e);
					NavigationManager.ShowErrorModal("");
				}
			}
			finally
			{
				NavigationManager.HideLoaderModal();
			}
		}

		public void SetTransactionId(string transactionId)
		{

		}

		void INetsWebViewOwner.CloseWeb(AndroidResult result)
		{
			if(result == AndroidResult.Ok)
			{
				FireAndForget.FireAndForgetSafeAsync(CloseWebAsync(), GetType());
				return;
			}

			string message = $"Got {result}, expected Result.Ok from nets";
			DiagnosticManager.Instance.SendException(GetType(), message, new NetsException(message));
			NavigationManager.Pop();
			NavigationManager.ShowErrorModal(Strings.errorUnknown);
		}
	}
}
