/*
 * Shows a fixed card with two buttons: one opens the terms web card, the other the personal data
 * web card. OnCreateView sets the button texts. OnCardShow attaches the click handlers and
 * OnCardHide detaches them, so each visit has exactly one handler per button.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    public class PickInformationActionCardFragment : BaseCardFragment
    {
        private StandardButton _termsButton;
        private StandardButton _gdprButton;

        public PickInformationActionCardFragment()
        {
            Title = Strings.PickInformationActionHeader;
            // Marked as not movable, unlike cards that keep the default.
            IsMovable = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.card_pickinformationaction, container, false);
            _termsButton = view.FindViewById<StandardButton>(Resource.Id.pickinfactiontermsbtn);
            _termsButton.Text = Strings.SharedTermsTextlink;

            _gdprButton = view.FindViewById<StandardButton>(Resource.Id.pickinfgdprbtn);
            _gdprButton.Text = Strings.SharedPersonaldataTextlink;
            return view;
        }

        private void TermsButton_Click(object sender, System.EventArgs e)
        {
            NavigationManager.Show(new TermsWebCardFragment());
        }

        private void GdprButton_Click(object sender, System.EventArgs e)
        {
            NavigationManager.Show(new GDPRWebCardFragment());
        }

        /// <summary>
        /// Depends on OnCreateView having run, since the buttons are only assigned there.
        /// </summary>
        public override void OnCardShow()
        {
            SetScreenAnalytics(AnalyticsConstants.Screen.PersonalTermsAndCondition, Class.SimpleName);
            _termsButton.Click += TermsButton_Click;
            _gdprButton.Click += GdprButton_Click;
            base.OnCardShow();
        }

        public override void OnCardHide()
        {
            base.OnCardHide();
            _termsButton.Click -= TermsButton_Click;
            _gdprButton.Click -= GdprButton_Click;
        }
    }
}
