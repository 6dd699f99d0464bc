/*
 * Builds the company tab: a list of link buttons whose texts come from Strings. Each click either
 * pushes a card through NavigationManager or opens a web address in an external app via an
 * ACTION_VIEW intent. Flags on Constants.Instance decide whether the traffic information, intro
 * slides and travel fund entries are wired up or removed with ViewStates.Gone, which takes them
 * out of the layout instead of leaving a gap. When enabled, a hidden tap gesture on the version
 * label reveals the full Constants dump. All setup happens once in OnCreateView, and the lifecycle
 * overrides only defer to the base class.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Controls;
using PELVARA.App.Droid.Framework.Tabs;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Tabs
{
	public class CompanyTabFragment : BaseTabFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated with attachToRoot false because the fragment framework attaches the
			// returned view itself.
			View root = inflater.Inflate(Resource.Layout.CompanyTab, container, false);

			var versionText = root.FindViewById<TextView>(Resource.Id.TextView_AppVersion);
			// Shows version and build together, e.g. version 3.1 with build 210 renders as "3.1
			// (210)".
			versionText.Text = AppInfo.VersionString + " (" + AppInfo.BuildString + ")";
            if (Constants.Instance.EnableHiddenAppInfo)
            {
                // Registered only when the hidden-info flag is set; ten taps with a delay of 2000
                // open a modal listing Constants.Instance.ToString().
                versionText.SetOnTouchListener(new MultiClickListner(() =>
                {
                    NavigationManager.ShowMessageModal("Constants", Constants.Instance.ToString(), null);
                }, taps: 10, delay: 2000));
            }

			var settingsButton = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_settings);
			settingsButton.Text = Strings.MycompanytabSettingsTextlink;
			settingsButton.Click += (o, e) =>
			{
				NavigationManager.Show(new PickSettingsActionCardFragment(), true, false);
			};

			var timetablesButton = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_timetables);
			timetablesButton.Text = Strings.MycompanytabTimetablesTextlink;
            timetablesButton.HasLinkIcon = true;
			timetablesButton.Click += (o, e) =>
			{
				// The address comes from a localized string, so the link can differ per language;
				// any app registered for the URI scheme may handle the intent.
				var browserIntent = new Intent(Intent.ActionView);
				browserIntent.SetData(Android.Net.Uri.Parse(Strings.MycompanytabTimetablesLink));
				StartActivity(browserIntent);
			};

			var trafficInformation = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_trafficinfo);
			if (Constants.Instance.IsTrafficInformationMenuOptionEnabled)
			{
				trafficInformation.Text = Strings.MycompanytabTrafficinformationTextlink;
				trafficInformation.Click += (o, e) =>
				{
					NavigationManager.Show(new TrafficInformationWebCardFragment(), true, false);
				};
			}
			else
			{
				// Gone rather than Invisible so the remaining buttons close up; no click handler
				// is attached in this case.
				trafficInformation.Visibility = ViewStates.Gone;
			}

			var zoneMap = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_zonemap);
			zoneMap.Text = Strings.MycompanytabZonemapTextlink;
			zoneMap.HasLinkIcon = true;
			zoneMap.Click += (o, e) =>
			{
				var browserIntent = new Intent(Intent.ActionView);
				browserIntent.SetData(Android.Net.Uri.Parse(Strings.MycompanytabZonemapLink));
				StartActivity(browserIntent);
			};

			var ticketTerms = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_ticketterms);
			ticketTerms.Text = Strings.MycompanytabTermsTextlink;
			ticketTerms.Click += (o, e) =>
				{
					NavigationManager.Show(new PickInformationActionCardFragment(), true, false);
				};

			var viewIntro = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_seeintro);

			if (Constants.Instance.ShowIntroSlides)
			{
				viewIntro.Text = Strings.MycompanytabViewintroTextlink;
				viewIntro.Click += (o, e) =>
				{
					var introIntent = new Intent(Context, typeof(IntroSlideActivity));
					// Starts the intro slides as a new activity with IntroContinueToMainKey set to
					// false in its extras.
					introIntent.PutExtra(CustomApplication.IntroContinueToMainKey, false);
					StartActivity(introIntent);
				};
			}
			else
			{
				viewIntro.Visibility = ViewStates.Gone;
			}

			var shownReceipts = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_shows_receipts);
			shownReceipts.Text = Strings.MycompanytabReceiptsTextlink;
			shownReceipts.Click += (o, e) =>
				{
					NavigationManager.Show(new UsedTicketsCardFragment(), true, false);
				};

			var customerService = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_customer_service);
			customerService.Text = Strings.MycompanytabCustomerserviceTextlink;
			customerService.Click += (o, e) =>
				{
					NavigationManager.Show(new CustomerServiceCardFragment(), true, false);
				};


			var travelFundButton = root.FindViewById<Framework.Views.Buttons.ListButton>(Resource.Id.company_travelfund);
			if(PELVARA.App.Portable.Constants.Instance.IsTravelFundEnabled)
            {
				travelFundButton.Text = Strings.SharedTravelfundText;
				// Attached through the named ShowTravelFundCard method rather than a lambda like
				// the other buttons.
				travelFundButton.Click += ShowTravelFundCard;
			}
			else
            {
				travelFundButton.Visibility = ViewStates.Gone;
            }

			return root;
		}

		/// <summary>
		/// Matches the EventHandler signature, so it can be attached to any Click event to push the
		/// travel fund card.
		/// </summary>
		public void ShowTravelFundCard(object sender, EventArgs args)
        {
			NavigationManager.Show(new TravelFundCardFragment(), true, false);
		}


        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
        }
	}
}
