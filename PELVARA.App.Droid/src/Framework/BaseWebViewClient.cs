/*
 * Intercepts WebView navigation so that tel: and mailto: links open the phone dialer or an email
 * app from the current activity, while every other URL loads in the WebView itself. When a page's
 * content is ready to be drawn, it makes the WebView visible and passes the page URL to
 * PageFinishedLoadingEventHandler.
 */
using AndroidX.AppCompat.App;
using Microsoft.Maui.ApplicationModel;
using System;
using Android.Content;
using Android.Webkit;
using Android.Net;

namespace PELVARA.App.Droid.Framework
{
    public class BaseWebViewClient : WebViewClient
    {
        private const string TEL_PREFIX = "tel:";
        private const string MAIL_PREFIX = "mailto:";

        /// <summary>
        /// This is a public field, not an event, so assigning to it replaces any earlier handler.
        /// It starts as an empty lambda so that raising it with no subscriber does nothing.
        /// </summary>
        public EventHandler<string> PageFinishedLoadingEventHandler = (a, b) => { };

        /// <summary>
        /// Returning true tells the WebView that the app has handled the URL and must not navigate;
        /// returning false lets it load normally. The prefix checks are case-sensitive, so a link
        /// starting with "TEL:" falls through to normal loading.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();
            if (url.StartsWith(TEL_PREFIX))
            {
                Intent newIntent = this.NewCallIntent(url);
                Platform.CurrentActivity.StartActivity(newIntent);
            }
            else if (url.StartsWith(MAIL_PREFIX))
            {
                // MailTo.Parse splits the link into its recipient and its query fields, such as
                // subject, body and cc.
                var mailTo = MailTo.Parse(url);
                Intent newIntent = this.NewEmailIntent(mailTo.To, mailTo.Subject, mailTo.Body, mailTo.Cc);
                Platform.CurrentActivity.StartActivity(newIntent);
            }
            else
            {
                return false;
            }

            return true;
        }

        private Intent NewEmailIntent(string address, string subject, string body, string cc)
        {
            // ACTION_SEND with the message/rfc822 type offers apps that handle email. The
            // recipient is wrapped in a one-element array because EXTRA_EMAIL expects a string
            // array, while cc is put in as a plain string.
            Intent email = new Intent(Intent.ActionSend);
            email.PutExtra(Intent.ExtraEmail, new string[] { address });
            email.PutExtra(Intent.ExtraText, body);
            email.PutExtra(Intent.ExtraSubject, subject);
            email.PutExtra(Intent.ExtraCc, cc);
            email.SetType("message/rfc822");
            return email;
        }

        private Intent NewCallIntent(String url)
        {
            // ACTION_DIAL opens the dialer with the number filled in but does not place the call.
            Intent call = new Intent(Intent.ActionDial);
            call.SetData(Android.Net.Uri.Parse(url));
            return call;
        }

        public override void OnPageCommitVisible(WebView view, string url)
        {
            if (view != null)
            {
                view.Visibility = Android.Views.ViewStates.Visible;
            }

            PageFinishedLoadingEventHandler?.Invoke(this, url);
        }
    }
}
