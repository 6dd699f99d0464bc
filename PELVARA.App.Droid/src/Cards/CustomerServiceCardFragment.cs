/*
 * Shows the customer-service card with a phone button and a website button. The phone button opens
 * the dialer, and the web button opens the website link through an external viewer. OnCreateView
 * sets the texts, and the click handlers are attached in OnCardShow and removed in OnCardHide, so
 * they react only while the card is visible.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using Android.Net;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    class CustomerServiceCardFragment : BaseCardFragment
    {
        private StandardButton _phoneCustomerServiceBtn;
        private StandardButton _webCustomerServiceBtn;
        private string _phoneNumberLink = Strings.CustomerservicecardPhonenumberLink;
        private string _webLink = Strings.CustomerservicecardWebsiteLink;

        public CustomerServiceCardFragment()
        {
           Title = Strings.CustomerservicecardCustomerserviceHeader;
           IsMovable = false;
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.card_fragment_customer_service, container, false);

            view.FindViewById<TextView>(Resource.Id.footerText).Text = Strings.CustomerservicecardCustomerservicedescriptionText;
            _phoneCustomerServiceBtn = view.FindViewById<StandardButton>(Resource.Id.customerServicePhoneBtn);
            _phoneCustomerServiceBtn.Text = _phoneNumberLink;
            _webCustomerServiceBtn = view.FindViewById<StandardButton>(Resource.Id.customerServiceWebBtn);
            _webCustomerServiceBtn.Text = Strings.CustomerservicecardWebsiteTextlink;

            return view;
        }

        void OpenWebButtonClick(object sender, System.EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(_webLink));
            StartActivity(intent);
        }

        void CallButtonClick(object sender, System.EventArgs e)
        {
            // ActionDial opens the dialer with the number filled in but does not place the call.
            // The same string is the button text, and the "tel:" prefix makes it a dial URI.
            Intent intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + _phoneNumberLink));
            StartActivity(intent);
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.CustomerService, Class.SimpleName);

            // Added on each show and removed on hide; show and hide must alternate, or one tap
            // would start two intents.
            _webCustomerServiceBtn.Click += OpenWebButtonClick;
            _phoneCustomerServiceBtn.Click += CallButtonClick;
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            _webCustomerServiceBtn.Click -= OpenWebButtonClick;
            _phoneCustomerServiceBtn.Click -= CallButtonClick;
        }
    }
}
