/*
 * A WebView client for a payment web flow. It hands app-launch links to another app and closes the
 * flow when the page navigates to a URL that carries a result. Links with either of the two
 * app-link schemes are parsed into an Intent and started through the owner when an activity
 * resolves; otherwise their browser fallback URL is loaded. Hierarchical URLs are checked for
 * transactionId and responseCode query parameters, and CloseWeb reports the outcome to the
 * INetsWebViewOwner.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Webkit;

namespace PELVARA.App.Droid.Framework.Views
{
    public class NetsWebViewClient : BaseWebViewClient
    {
        INetsWebViewOwner _card;

        public NetsWebViewClient(INetsWebViewOwner card)
        {
            _card = card;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();
            if (request.Url.Scheme == "intent" || request.Url.Scheme == "bankid")
            {
                try
                {
                    var context = view.Context;
                    // IntentUriType.Scheme parses an intent-style URI into a full Intent. A link
                    // that names no target package is pinned to a fixed package.
                    var intent = Intent.ParseUri(url, IntentUriType.Scheme);
                    if (string.IsNullOrEmpty(intent.Package))
                        intent.SetPackage("com.bankid.bus");
                    // Marking the intent browsable and clearing its component and selector limits
                    // it to activities that accept links from a browser, rather than a component
                    // named by the page.
                    intent.AddCategory(Intent.CategoryBrowsable);
                    intent.SetComponent(null);
                    intent.Selector = null;
                    var fallbackUrl = intent.GetStringExtra("browser_fallback_url");
                    if (intent != null)
                    {
                        PackageManager packageManager = context.PackageManager;
                        // If no activity handles the intent, the page's browser_fallback_url, when
                        // present, is loaded in this WebView. In both cases the original link is
                        // consumed by returning true.
                        ResolveInfo info = packageManager.ResolveActivity(intent, PackageInfoFlags.MatchDefaultOnly);
                        if (info != null)
                        {
                            _card.StartActivityFromIntent(intent,Activities.MainActivity.BankIdActivityRequestCode);
                        }
                        else if (!string.IsNullOrEmpty(fallbackUrl))
                        {
                            view.LoadUrl(fallbackUrl);
                        }
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (request.Url.IsHierarchical) {
                var transactionId = request.Url.GetQueryParameter("transactionId");
                var responseCode = request.Url.GetQueryParameter("responseCode");

                if (CloseWeb(transactionId, responseCode))
                    return true;
            }

            // Reached for ordinary links without both result parameters, and after any exception
            // in the app-link branch. Returning false lets the WebView load the URL itself.
            return false;
        }

        
        [Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {

            var uri = Android.Net.Uri.Parse(url);

            if (uri.IsHierarchical)
            {
                var transactionId = uri.GetQueryParameter("transactionId");
                var responseCode = uri.GetQueryParameter("responseCode");
                
                if (CloseWeb(transactionId, responseCode))
                    return true;
            }

            view.LoadUrl(url);
            return false;
        }

        bool CloseWeb(string transactionId, string responseCode)
        {
            // A result needs both parameters. A responseCode of OK stores the transaction id and
            // closes with Ok; any other code closes with Canceled. For example,
            // transactionId=42&responseCode=OK closes with Ok and id 42, while responseCode=Cancel
            // closes with Canceled.
            if (responseCode != null && transactionId != null)
            {
                switch (responseCode)
                {
                    case "OK":
                        _card.SetTransactionId(transactionId);
                        _card.CloseWeb(Result.Ok);
                        break;
                    default:
                        _card.CloseWeb(Result.Canceled);
                        break;
                }

                return true;
            }

            return false;
        }
    }
}
