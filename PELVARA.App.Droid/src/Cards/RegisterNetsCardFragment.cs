using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    /// <summary>
    /// Web card hosting the card-registration page. The web client reports completion back through
    /// INetsWebViewOwner.CloseWeb.
    /// </summary>
    public class RegisterNetsCardFragment : AbstractWebCardFragment, INetsWebViewOwner
    {
        private string _transactionId;

        public RegisterNetsCardFragment(string URL)
            : base(URL)
        {
            IsMovable = false;
            IsMaximized = false;
            Title = Strings.AddcreditcardcardAddcreditcardHeader;
            // The client receives this fragment as owner so it can close the card and start
            // activities.
            WebClient = new NetsWebViewClient(this);
        }

        public void StartActivityFromIntent(Intent intent, int responseCode)
        {
            // Starts the activity on the host Activity, so the result is delivered there rather
            // than to this fragment.
            Activity.StartActivityForResult(intent, responseCode);
        }

        protected override void OnViewCreated()
        {
            // DOM and database storage are enabled before the base class finishes its setup and
            // loads the page.
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DatabaseEnabled = true;

            // on Android 4.4 (SDK 19) to 4.3 (SDK 18), if database is enabled, you must also ensure
            // that you have provided a path for the database storage using setDatabasePath(String)
            // otherwise the database will not function correctly and database exceptions and errors
            // will end up in UnknownError callbacks from WebChromeClient. This problem is most likely
            // not just constrained to the enabling of database, but any WebSettings API calls related
            // to database or storage. The databasePath should be a directory that applications have
            // write access to. Note that there can only be one WebView instance running in a process
            // that may specify a databasePath.

            if ((int)Android.OS.Build.VERSION.SdkInt < 19)
            {
                _webView.Settings.DatabasePath = $"/data/data/{_webView.Context.PackageName}/databases/";
            }

            base.OnViewCreated();
        }

        protected async Task CloseWebAsync()
        {
            // ConfigureAwait(false) means the continuation may run off the main thread, including
            // the navigation calls below.
            var creditCardRegisterSuccess = await BellaUserHelper.Instance.ConfirmRegisterCreditCard()
                                                                 .ConfigureAwait(false);

            var user = BellaUserHelper.Instance.Get();

            if (creditCardRegisterSuccess)
            {
                user.HasCreditCard = true;

                await BellaUserHelper.Instance.SaveAsync(user);

                NavigationManager.Pop();
                NavigationManager.ShowMessageModal(Strings.popupThanksForCreditcardTitle,
                    Strings.popupThanksForCreditcardContent);
            }
            else
            {
                // On failure the stored card state and correlation id are cleared before saving,
                // so the settings card offers to add a card again.
                user.HasCreditCard = false;
                user.CorrIDForCard = null;

                await BellaUserHelper.Instance.SaveAsync(user);

                NavigationManager.Pop();
                NavigationManager.ShowErrorModal(Strings.errorInvalidCreditCardDetails);
            }
        }

        public void SetTransactionId(string transactionId)
        {
            _transactionId = transactionId;
        }

        void INetsWebViewOwner.CloseWeb(Result result)
        {
            // The Result argument is ignored; success is decided by the server confirmation in
            // CloseWebAsync.
            CloseWebAsync().FireAndForgetSafeAsync(typeof(RegisterNetsCardFragment));
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.AddCard,
                Class.SimpleName);
        }
    }
}
