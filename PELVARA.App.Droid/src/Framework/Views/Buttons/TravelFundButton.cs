/*
 * Shows the travel fund balance and keeps it current by listening to TravelFundHelper's
 * content-updated event. It subscribes when built and again on attach, removing the handler first
 * so there is only one subscription, and unsubscribes on detach. Attaching also rereads the
 * balance, because updates made while the view was detached were not received.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Helpers;
using Maui = Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class TravelFundButton : LinearLayout
    {
        private TextView _balanceTextView;

        public TravelFundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.button_travelfund, this, true);

            _balanceTextView = FindViewById<TextView>(Resource.Id.text_travelfund_balance);

            // Shows the balance as its plain ToString text, with no extra formatting.
            _balanceTextView.Text = TravelFundHelper.Instance.TravelFundBalance.ToString();

            ((IObservableContentHelper)TravelFundHelper.Instance).ContentUpdatedEventHandler += OnUpdateBalance;

            Clickable = true;

            ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants; // unreachable actions
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            ((IObservableContentHelper)TravelFundHelper.Instance).ContentUpdatedEventHandler -= OnUpdateBalance;
            ((IObservableContentHelper)TravelFundHelper.Instance).ContentUpdatedEventHandler += OnUpdateBalance;
            // Catches up with any balance change that happened while detached.
            _balanceTextView.Text = TravelFundHelper.Instance.TravelFundBalance.ToString();
        }

        protected override void OnDetachedFromWindow()
        {
            ((IObservableContentHelper)TravelFundHelper.Instance).ContentUpdatedEventHandler -= OnUpdateBalance;
            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// The update event may arrive off the main thread, so the text is set through a posted
        /// action that rereads the current balance.
        /// </summary>
        private void OnUpdateBalance(object sender, System.EventArgs e)
        {
            Maui.MainThread.BeginInvokeOnMainThread(() => _balanceTextView.Text = TravelFundHelper.Instance.TravelFundBalance.ToString());
        }
    }
}
