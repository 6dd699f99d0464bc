/*
 * Shows a web page inside a card, with a progress bar in place of the page until the page has
 * finished loading. OnCreateView inflates the layout, attaches a download listener and a web view
 * client, and subscribes to that client's page-finished event. It then calls the OnViewCreated
 * hook, which by default turns on JavaScript and loads the URL given to the constructor. Download
 * requests from the page are not handled in the view; DownloadListener passes their URLs to the
 * platform launcher.
 */
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using System.Threading.Tasks;
using PELVARA.App.Droid.Activities;
using PELVARA.App.Portable.Utilities;
using Maui = Microsoft.Maui.ApplicationModel;
using Android.Widget;
using System;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Framework.Cards
{
    public abstract class AbstractWebCardFragment : BaseCardFragment
    {
        /// <summary>
        /// Created in OnCreateView, so it is null until the view exists; subclasses overriding
        /// OnViewCreated can use it from there.
        /// </summary>
        protected WebView _webView;
        private ProgressBar _progressBar;

        /// <summary>
        /// Subclasses may assign a custom client before OnCreateView runs; only when none is set is
        /// a plain BaseWebViewClient created.
        /// </summary>
        public BaseWebViewClient WebClient { get; protected set; }
        protected string _url;

        /// <summary>
        /// Cards of this type start maximized and movable, and the URL is kept until OnViewCreated
        /// loads it.
        /// </summary>
        public AbstractWebCardFragment(string URL)
        {
            IsMovable = true;
            IsMaximized = true;
            _url = URL;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.webview_card_fragment, container, false);

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progress_bar);
            _webView = view.FindViewById<WebView>(Resource.Id.webView);
            _webView.SetDownloadListener(new DownloadListener());

            if (WebClient == null)
            {
                WebClient = new BaseWebViewClient();
            }
            _webView.SetWebViewClient(WebClient);
            WebClient.PageFinishedLoadingEventHandler += OnFinishedLoading;

            // Runs before the visibility switch below, so loading begins while the web view is
            // still hidden.
            OnViewCreated();

            _progressBar.Visibility = ViewStates.Visible;
            _webView.Visibility = ViewStates.Gone;

            return view;
        }

        /// <summary>
        /// An override that does not call the base leaves the page unloaded unless it calls LoadUrl
        /// itself.
        /// </summary>
        protected virtual void OnViewCreated()
        {
            _webView.Settings.JavaScriptEnabled = true;
            _webView.LoadUrl(_url);
        }

        /// <summary>
        /// Hooked to the client's page-finished event; swaps the progress bar out and the web view
        /// in.
        /// </summary>
        protected void OnFinishedLoading(object sender, string url)
        {
            _progressBar.Visibility = ViewStates.Gone;
            _webView.Visibility = ViewStates.Visible;
        }
    }

    class DownloadListener : Java.Lang.Object, IDownloadListener
    {
        public void OnDownloadStart(string url, string userAgent, string contentDisposition, string mimetype, long contentLength)
        {
            // The task is discarded, so the download callback returns at once and any launch
            // failure is not observed here.
            _ = DownloadByBrowser(url);
        }

        private async Task DownloadByBrowser(string url)
        {
            await Launcher.OpenAsync(url);
        }
    }
}
