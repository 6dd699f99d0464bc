/*
 * Hosts a web view that loads the given URL and reports the outcome through two handlers supplied
 * by the caller. NetsWebViewClient gets this fragment as its owner and calls back into
 * StartActivityFromIntent and CloseWeb. CloseWeb maps the result code either to the confirm
 * handler, which receives the stored model reference, or to the cancel handler.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using AndroidX.Fragment.App;
using System;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Framework.Cards;

using PELVARA.App.Portable.Utilities;
using PELVARA.App.Droid.Framework.Views;

namespace PELVARA.App.Droid.Cards
{
    public class BuyWithNetsCardFragment : BaseCardFragment, INetsWebViewOwner
    {
        /// <summary>
        /// Both events start with an empty delegate, so they can be invoked even when no real
        /// handler has been added.
        /// </summary>
        private event EventHandler<string> OnBuyResultOk = delegate { };
        private event EventHandler OnBuyResultCancelled = delegate { };

        private WebView _webView;

        string _url = string.Empty;

        readonly string _netsModelReference;

        public BuyWithNetsCardFragment(string url, string netsModelReference, string title, EventHandler<string> onConfirm, EventHandler onCancel)
        {
            Title = title;
            IsMovable = false;
            _url = url;
            _netsModelReference = netsModelReference;
            OnBuyResultOk += onConfirm;
            OnBuyResultCancelled += onCancel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.cards_netswebview, container, false);

            _webView = view.FindViewById<BaseWebView>(Resource.Id.webViewNets);
            _webView.SetWebViewClient(new NetsWebViewClient(this));
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DatabaseEnabled = true;
            // An explicit database path, built from the app's package name, is set only on SDK
            // versions below KitKat, alongside DatabaseEnabled.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Kitkat)
            {
                _webView.Settings.DatabasePath = "/data/data/" + _webView.Context.PackageName + "/databases/";
            }
            
            _webView.LoadUrl(_url);
            return view;
        }

        public void StartActivityFromIntent(Intent intent, int responseCode)
        {
            // The activity is started from the current activity, so its result is delivered to
            // that activity rather than to this fragment.
            Platform.CurrentActivity.StartActivityForResult(intent, responseCode);

        }

        public void CloseWeb(Result resultCode)
        {
            switch (resultCode)
            {
                case Result.Ok:
                    OnBuyResultOk?.Invoke(this, _netsModelReference);
                    return;

                case Result.Canceled:
                    OnBuyResultCancelled?.Invoke(this, EventArgs.Empty);
                    return;

                // Every result other than Ok, including codes not listed here, is reported as a
                // cancellation, and the model reference is not passed on.
                default:
                    OnBuyResultCancelled?.Invoke(this, EventArgs.Empty);
                    return;
            }
            
        }

        public void SetTransactionId(string transactionId)
        {
            
        }

        public override void OnCardShow()
        {
            base.OnCardShow();
            SetScreenAnalytics(AnalyticsConstants.Screen.TransitView, Class.SimpleName);
        }
    }
}
