/*
 * Shows the user's payment cards on a settings card: one view for the travel card and one for the
 * subscription card, the latter hidden when subscriptions are disabled. LoadCardInfo fetches the
 * user and all cards and pushes the details into both views. It runs each time the card is shown
 * and whenever the travel card view asks for a reload.
 */
using Android.Views;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Droid.Framework.Views;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using FireAndForget = PELVARA.App.Portable.Utilities.FireAndForget;

namespace PELVARA.App.Droid.Cards
{
    public class PaymentInfoCardFragment : BaseCardFragment
    {
        UserCCInfoView? _userCCView;
        SubscriptionCCInfoView? _subscriptionCCInfoView;

        public PaymentInfoCardFragment()
        {
            Title = Strings.PaymentInfoCardHeader;
            IsMovable = false;
        }

        public override Android.Views.View? OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup? container, Android.OS.Bundle? savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PaymentInfoCardFragment, container, false)!;
            _userCCView = view.FindViewById<UserCCInfoView>(Resource.Id.travelCardInfo);
            // The view raises this event to ask for fresh data; the handler reloads both views,
            // not only the travel card.
            _userCCView.ReloadCCInfoEventHandler += OnReloadCCInfoRequested;
            _subscriptionCCInfoView = view.FindViewById<SubscriptionCCInfoView>(Resource.Id.subscriptionCardInfo);
            // Visibility is decided once, when the view is created.
            _subscriptionCCInfoView.Visibility = Constants.Instance.IsSubscriptionEnabled ? ViewStates.Visible : ViewStates.Gone;
            return view;
        }

        void OnReloadCCInfoRequested(object? sender, EventArgs e)
        {
            FireAndForget.FireAndForgetSafeAsync(LoadCardInfo(), typeof(PaymentInfoCardFragment));
        }

        public override void OnCardShow()
        {
            FireAndForget.FireAndForgetSafeAsync(LoadCardInfo(), typeof(PaymentInfoCardFragment));
            SetScreenAnalytics(AnalyticsConstants.Screen.PaymentinformationSettings, Class.SimpleName!);
            base.OnCardShow();
        }

        /// <summary>
        /// Takes the first card of each type; when none exists, the view receives null. Only the
        /// travel card view gets the second tuple item. Failures go to the shared handler or an
        /// unknown-error modal, and the loader modal is hidden in every outcome.
        /// </summary>
        async Task LoadCardInfo()
        {
            try
            {
                var user = await BellaUserHelper.Instance.GetUserAsync(useCachedVersion: false);

                var ccs = await BellaUserHelper.Instance.GetAllCCsAsync(user);
                var travelCC = ccs.FirstOrDefault(x => x.Type == Portable.Business.Entities.CreditCardType.Travelcard)?.GetCreditCardInfo();
                _userCCView!.UpdateWithDataOnMainThread(travelCC != null ? travelCC.Value.Item1 : null, travelCC?.Item2);
                var subscriptionCc = ccs.FirstOrDefault(x => x.Type == Portable.Business.Entities.CreditCardType.Subscription)?.GetCreditCardInfo();
                _subscriptionCCInfoView!.UpdateWithDataOnMainThread(subscriptionCc != null ? subscriptionCc.Value.Item1 : null);
            }
            catch (Exception ex)
            {
                if (!CommonExceptionHandler.HandleCommonExceptionMsg(NavigationManager, ex))
                {
                    NavigationManager.ShowErrorModal(Strings.errorUnknown);
                }
            }
            finally
            {
                NavigationManager.HideLoaderModal();
            }
        }
    }
}
