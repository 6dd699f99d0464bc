/*
 * Shows the delete-account card, whose view starts with a disabled delete button and a spinner.
 * SetCanDeleteAccount, posted to the main thread, replaces the spinner with a result text and
 * either enables deletion or shows a customer-service link. Deletion goes through a confirm modal,
 * a loader and a result modal. Dismissing the success modal wipes the local user data and pops
 * every card.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.PosRoi.DTO;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using AndroidX.Fragment.App;
using Android.Hardware.Biometrics;

namespace PELVARA.App.Droid.Cards
{
    public class DeleteAccountCardFragment : BaseCardFragment
    {
        private LinearLayout _criteriaMetWrapper;
        private TextView _criteriaMetText;
        private ProgressBar _criteriaLoadSpinner;
        private CheckoutButton _deleteAccountButton;
        private StandardButton _customerServiceLink;

        private readonly string _customerServiceWebLink = Strings.CustomerservicecardWebsiteLink;
        private readonly string _removeAccountTitleText = Strings.DeleteaccountcardDeleteaccountTitle;

        public DeleteAccountCardFragment()
        {
            Title = _removeAccountTitleText;
            IsMovable = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.card_fragment_delete_account, container, false);
            _criteriaMetWrapper = view.FindViewById<LinearLayout>(Resource.Id.infoCriteriaWrapper);
            _criteriaMetText = view.FindViewById<TextView>(Resource.Id.infoCriteriaText);
            _criteriaLoadSpinner = view.FindViewById<ProgressBar>(Resource.Id.infoCriteriaLoadSpinner);
            _deleteAccountButton = view.FindViewById<CheckoutButton>(Resource.Id.deleteBtn);
            // Stays disabled, with no click handler, until SetCanDeleteAccount is called with
            // true.
            _deleteAccountButton.Enabled = false;

            view.FindViewById<TextView>(Resource.Id.infoDeleteBonusReceiptText).Text =
                Strings.DeleteaccountcardDeleteinformationTitle;
            view.FindViewById<TextView>(Resource.Id.descriptionDeleteBonusReceiptText).Text =
                Strings.DeleteaccountcardGeneraldescriptionText;
            _customerServiceLink = view.FindViewById<StandardButton>(Resource.Id.customerServiceLink);
            _customerServiceLink.Text = Strings.DeleteaccountcardCustomerserviceButton;
            _deleteAccountButton.Text = Strings.DeleteaccountcardDeleteaccountTitle;

            // Both stay hidden while the spinner shows; SetCanDeleteAccount reveals the wrapper,
            // and it reveals the link only in the negative case.
            _criteriaMetWrapper.Visibility = ViewStates.Gone;
            _customerServiceLink.Visibility = ViewStates.Gone;

            // Posted so it runs after OnCreateView has returned the view.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SetCanDeleteAccount(false,false);
            });

            return view;
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.DeleteAccount, Class.SimpleName);
        }

        /// <summary>
        /// Expects one call per view: each call adds a click handler with +=, so a second call
        /// would make one tap fire twice. failedToCheck only chooses between the two negative
        /// texts.
        /// </summary>
        private void SetCanDeleteAccount(bool canDeleteAccount, bool failedToCheck)
        {
            if (canDeleteAccount)
            {
                _criteriaMetText.Text = Strings.DeleteaccountcardCandeleteText;
                _deleteAccountButton.Enabled = true;
                _deleteAccountButton.Click += OnDeleteAccountButtonClick;
            }
            else
            {
                _criteriaMetText.Text = failedToCheck
                    ? Strings.DeleteaccountcardVerficationfailedText
                    : Strings.DeleteaccountcardCantdeleteText;

                _customerServiceLink.Visibility = ViewStates.Visible;
                _customerServiceLink.Click += OpenWebButtonClick;
            }

            _criteriaLoadSpinner.Visibility = ViewStates.Gone;
            _criteriaMetWrapper.Visibility = ViewStates.Visible;
        }

        private void OnDeleteAccountButtonClick(object sender, EventArgs eventArgs)
        {
            // Deletion starts only from the confirm modal's callback, never straight from the
            // button.
            NavigationManager.ShowConfirmModal(Strings.DeleteaccountmodalConfirmTitle,
                Strings.DeleteaccountmodalConfirmMessage,
                OnDeleteAccountConfirmClickAsync);
        }

        /// <summary>
        /// Async void callback of the confirm modal. The loader is shown and hidden around the
        /// deletion step, and successDeletion picks the result modal; only the success modal
        /// carries a dismissal callback.
        /// </summary>
        private async void OnDeleteAccountConfirmClickAsync(object sender, EventArgs eventArgs)
        {
            NavigationManager.ShowLoaderModal(Strings.DeletingaccountmodalDeleteTitle,
                Strings.DeletingaccountmodalDeleteTitle);
            bool successDeletion = false;

            NavigationManager.HideLoaderModal();

            if (successDeletion)
            {
                NavigationManager.ShowMessageModal(Strings.DeletedaccountmodalDeletedTitle,
                    Strings.DeletedaccountmodalDeletedMessage, OnFinishedSuccessfulAccountDeletionClick);
            }
            else
            {
                NavigationManager.ShowMessageModal(Strings.DeletionfailedmodalFailedTitle,
                    Strings.DeletionfailedmodalFailedMessage);
            }
        }

        private async void OnFinishedSuccessfulAccountDeletionClick(object sender, EventArgs eventArgs)
        {
            // The wipe is awaited before PopAll, so the cards are cleared only after the user data
            // is gone.
            await BellaUserHelper.Instance.WipeUserData(true);
            NavigationManager.PopAll();
        }

        /// <summary>
        /// ActionView lets the system pick an app to open the customer-service website link.
        /// </summary>
        void OpenWebButtonClick(object sender, System.EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(_customerServiceWebLink));
            StartActivity(intent);
        }
    }
}
