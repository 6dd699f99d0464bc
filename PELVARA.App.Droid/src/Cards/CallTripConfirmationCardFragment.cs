/*
 * Shows a card where the user can dial a phone number and then, after ticking a confirmation box,
 * go on to choose a ticket type. The constructor picks the title, caption and description from one
 * of two string sets, depending on isLocalService. It stores the categories, zones and traffic
 * type ids only to hand them to BuyTicketTypeCardFragment with ticket saving set to
 * DisableTicketSave.CallTrip. OnCreateView wires up the call button, the checkbox and the
 * pick-ticket button, which starts disabled.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Droid.Cards
{
    public class CallTripConfirmationCardFragment : BaseCardFragment
    {
        private CheckBox _confirmationBox;
        private Framework.Views.Buttons.StandardButton _pickTicketButton;

        string _callButtonText;
        string _descriptionText;

        IEnumerable<BuyableProductCategory> _productCategoryWithIssueTicketProperties;
        IEnumerable<ZonePresentationV2> _zones;
        List<int> _trafficTypeIds;

        public CallTripConfirmationCardFragment(IEnumerable<BuyableProductCategory> productCategoryWithIssueTicketProperties, IEnumerable<ZonePresentationV2> zones, List<int> trafficTypeIds, bool isLocalService)
        {
            IsMovable = false;
            
            _productCategoryWithIssueTicketProperties = productCategoryWithIssueTicketProperties;
            _zones = zones;
            _trafficTypeIds = trafficTypeIds;
            
            // When isLocalService is false the call-trip strings are used, and when it is true the
            // local-service strings are used. The title, the caption and the description always
            // come from the same branch.
            if (!isLocalService)
            {
                Title = Strings.OrdercalltripcardOrdercalltripHeader;
                _callButtonText = Strings.OrdercalltripcardOrdercalltripButton;
                _descriptionText = Strings.OrdercalltripcardCalltripdescriptionText;
            }
            else
            {
                Title = Strings.OrderlocalservicecardOrderlocalserviceHeader;
                _callButtonText = Strings.OrderlocalservicecardOrderlocalserviceButton;
                _descriptionText = Strings.OrderlocalservicecardLocalservicedescriptionText;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.cards_calltripconfirmation, container, false);

            var callButton = view.FindViewById<Framework.Views.Buttons.StandardButton>(Resource.Id.callButton);
            // The call button shows the phone-number string itself. The caption chosen in the
            // constructor goes into a separate description label instead.
            callButton.Text = Strings.OrdercalltripcardPhonenumberTextlink;
            callButton.IconResource = Resource.Drawable.sys_action_phone;
            callButton.Click += CallButtonClick;

            var callButtonDescriptionLabel = view.FindViewById<TextView>(Resource.Id.calltripdescription2);
            callButtonDescriptionLabel.Text = _callButtonText;

            var descriptionLabel = view.FindViewById<TextView>(Resource.Id.calltripdescription);
            descriptionLabel.Text = _descriptionText;

            _confirmationBox = view.FindViewById<CheckBox>(Resource.Id.confirmationbox);
            _confirmationBox.Text = Strings.OrdercalltripcardCalltripconfirmationboxText;
            _confirmationBox.CheckedChange += ConfirmationBoxCheckedChange;

            _pickTicketButton = view.FindViewById<Framework.Views.Buttons.StandardButton>(Resource.Id.pickTicketButton);
            _pickTicketButton.Text = Strings.ChooseticketcardChooseticketHeader;
            // The button starts disabled, so the next step can only be reached after the checkbox
            // has changed.
            _pickTicketButton.Enabled = false;
            _pickTicketButton.IconResource = Resource.Drawable.Ticket;
            _pickTicketButton.Click += PickTicketButtonClick;

            return view;
        }

        private void ConfirmationBoxCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // This flips the button's current state instead of reading e.IsChecked. Starting from
            // the disabled state set in OnCreateView, the first change enables the button, the
            // next disables it, and so on.
            _pickTicketButton.Enabled = !_pickTicketButton.Enabled;
        }

        private void CallButtonClick(object sender, EventArgs e)
        {
            // Uses the dial action with a tel: URI built from the same string the button shows.
            // This opens the dialer with the number filled in rather than placing the call
            // directly.
            var intent = new Intent(Intent.ActionDial, global::Android.Net.Uri.Parse("tel:" + Strings.OrdercalltripcardPhonenumberTextlink));
            StartActivity(intent);
        }

        private void PickTicketButtonClick(object sender, EventArgs e)
        {
            NavigationManager.Show(new BuyTicketTypeCardFragment(_productCategoryWithIssueTicketProperties, _zones, _trafficTypeIds, DisableTicketSave.CallTrip), true, false);
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.CallTripConfirmation, Class.SimpleName);
        }
    }
}
