/*
 * Shows a payment-card summary panel that starts in a loading state and then switches to either
 * the stored card details or a no-card message, with a button that opens the subscription card.
 * The constructor inflates the layout into itself, caches the child views and hides everything
 * except the loader. Callers then pass the card text to UpdateWithDataOnMainThread from any
 * thread, and that method moves the visibility changes onto the UI thread.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using System.Runtime.Versioning;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Framework.Views;

/// <summary>
/// Gives the class a fixed Java name so layout XML can refer to it by that name.
/// </summary>
[global::Android.Runtime.Register("ul/app/android/SubscriptionCCInfoView")]
[SupportedOSPlatform("android23.0")]
public class SubscriptionCCInfoView : LinearLayout
{
    private readonly TextView _ccInfoTitle;
    private readonly TextView _ccInfoText;
    private readonly TextView _noCCText;
    private readonly StandardButton _subscriptionBtn;
    private readonly ProgressBar _loader;

    /// <summary>
    /// Android calls this (Context, IAttributeSet) signature when it inflates the view from XML.
    /// Passing attachToRoot true puts the layout's children directly inside this LinearLayout, so
    /// the FindViewById calls below find them.
    /// </summary>
    public SubscriptionCCInfoView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)!).Inflate(Resource.Layout.subscriptioncc_view, this, true);

        FindViewById<TextView>(Resource.Id.title)!.Text = Strings.PaymentInfoCardSubscriptionCCMainTitle;

        _ccInfoTitle = FindViewById<TextView>(Resource.Id.ccInfoTitle)!;
        _ccInfoTitle.Text = Strings.PaymentInfoCardCCTitle;
        _ccInfoText = FindViewById<TextView>(Resource.Id.ccInfo)!;
        _noCCText = FindViewById<TextView>(Resource.Id.noCCText)!;
        _noCCText.Text = Strings.PaymentInfoCardSubscriptionNoCCText;

        _subscriptionBtn = FindViewById<StandardButton>(Resource.Id.subscriptionBtn)!;
        _subscriptionBtn.Click += OnSubscriptionButton;
        _subscriptionBtn.Text = Strings.PaymentInfoCardSubscriptionButton;

        _loader = FindViewById<ProgressBar>(Resource.Id.loader)!;
        
        // Show loader and hide all text fields and the button until the data has been loaded
        HideAllAndOnlyShowLoader();
    }

    private void HideAllAndOnlyShowLoader()
    {
        _loader.Visibility = ViewStates.Visible;
        _ccInfoTitle.Visibility = ViewStates.Gone;
        _ccInfoText.Visibility = ViewStates.Gone;
        _noCCText.Visibility = ViewStates.Gone;
        _subscriptionBtn.Visibility = ViewStates.Gone;
    }

    /// <summary>
    /// Null and empty are treated alike. For example, ccInfo "" hides the card title and text and
    /// shows the no-card message, while any non-empty string shows the title and text and hides
    /// that message. The button becomes visible in both cases. Posting to the main thread lets
    /// background loaders call this directly.
    /// </summary>
    public void UpdateWithDataOnMainThread(string? ccInfo)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            _loader.Visibility = ViewStates.Gone;

            var isValueEmpty = string.IsNullOrEmpty(ccInfo);
            _ccInfoText.Text = ccInfo;

            var ccVisibility = isValueEmpty ? ViewStates.Gone : ViewStates.Visible;
            var noCCVisibility = isValueEmpty ? ViewStates.Visible : ViewStates.Gone;
            
            _ccInfoTitle.Visibility = ccVisibility;
            _ccInfoText.Visibility = ccVisibility;
            
            _noCCText.Visibility = noCCVisibility;
            _subscriptionBtn.Visibility = ViewStates.Visible;

        });
    }

    private void OnSubscriptionButton(object? sender, EventArgs e)
    {
        // The tapped view arrives as sender and is handed to the navigation call together with the
        // new fragment.
        NavigationHelper.NavigationManager.Show(new TicketSubscriptionCardFragment(), true, sender);
    }
}
