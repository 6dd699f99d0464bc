/*
 * Hosts the app's main screen: it inflates the layout, links a five-item bottom bar to a
 * NavigationManager that switches tabs and stacks cards, and passes system callbacks (payment deep
 * links, permission results, contact picker results, back presses) to that manager. Between
 * OnStart and OnStop it listens to singleton helper events for ticket purchases, travel fund
 * fills, voucher syncs and user-data changes, and turns each one into a loader, a message or a
 * navigation step. OnCreate has to run first because most of these handlers use the
 * NavigationManager it creates. On each resume, the stored last-startup time is compared with
 * adjusted UTC now, and the result is published through the static TimeTamperingWarning.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Activity;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Java.Util;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Business.PushNotifications;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Framework;
using PELVARA.App.Droid.Tabs;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Activities
{
    /// <summary>
    /// SingleTask launch mode reuses this one instance, so a deep link opened while the app is
    /// running reaches OnNewIntent instead of creating a second activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, Icon = "@drawable/ic_launcher", Exported = true)]
    [IntentFilter(new[] { "android.intent.action.VIEW" }, DataScheme = "valrilioapp", DataHost = "filltravelfund", DataPathPrefix = "/", Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" })]
    [IntentFilter(new[] { "android.intent.action.VIEW" }, DataScheme = "valrilioapp", DataHost = "buyticket", DataPathPrefix = "/", Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" })]
    public class MainActivity : AppCompatActivity, ActivityCompat.IOnRequestPermissionsResultCallback, View.IOnApplyWindowInsetsListener, BottomNavigationView.IOnNavigationItemSelectedListener, NavigationBarView.IOnItemSelectedListener
    {
        private const int LocationPermissionRequestCode = 1001;
        private const int LocationProviderRequestCode = 1002;
        private const int CONNECTION_FAILURE_RESOLUTION_REQUEST = 9000;
        // OnActivityResult only handles a contact pick that was started with this request code;
        // results with any other code are ignored.
        private const int PickContactRequestCode = 101;
        public const int BankIdActivityRequestCode = 33;
        public const int SwishActivityRequestCode = 123;

        // System brightness captured in OnCreate as a 0–1 fraction. For example, a setting of 128
        // gives 128/255 ≈ 0.502. ToggleBrightness restores it when the ticket tab is not selected.
        private float _brightness;
        // The content container and the five tab item views below are locked and unlocked together
        // by DisableTabBarAndMainContent and EnableTabBarAndMainContent.
        private RelativeLayout _mainContent;
        private BottomNavigationItemView _navStart;
        private BottomNavigationItemView _navTravel;
        private BottomNavigationItemView _navTicket;
        private BottomNavigationItemView _navFavorites;
        private BottomNavigationItemView _navSettings;

        // Null until OnCreate assigns it. Event handlers, OnNewIntent and the back callback all
        // dereference it.
        public NavigationManager NavigationManager;
        public BottomNavigationView BottomNavigationView;

        // Starts as an empty lambda, so invoking it with no subscriber does nothing. Because it is
        // a public field, plain assignment replaces whatever handler was there.
        public EventHandler<string> NumberPickedEventHandler = (sender, number) => { };

        // Static, so the last result of DetectTimeTampering stays visible across activity
        // instances until the next check changes it.
        public static bool TimeTamperingWarning { get; private set; }

        protected override void OnNewIntent(Intent intent)
        {
            // The link host is compared with each PaymentAction's Name. A payment is completed
            // only when the host matches and the link carries a "reference" query parameter;
            // otherwise nothing happens here.
            string host = intent?.Data?.Host;
            if (host == PaymentAction.BuyTicket.Name)
            {
                string reference = intent?.Data?.GetQueryParameter("reference");
                // The completion task is not awaited, so OnNewIntent returns at once while the
                // purchase finishes in the background.
                if (reference != null)
                    BellaTicketHelper.Instance.CompleteSwishPurchase(reference).ConfigureAwait(false);
            }
            else if (host == PaymentAction.FillTravelFund.Name)
            {
                string reference = intent?.Data?.GetQueryParameter("reference");
                if (reference != null)
                    TravelFundHelper.Instance.CompleteSwishPurchase(reference).ConfigureAwait(false);
            }

            // This check is separate from the host check, so one intent can both complete a
            // payment and jump to the favourites tab with the card stack cleared.
            if (intent.HasExtra("disturbanceNotification"))
            {
                NavigationManager.PopAll();
                NavigationManager.ChangeTabTo(Tab.Favourites);
            }

            base.OnNewIntent(intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == PickContactRequestCode && resultCode == Result.Ok)
            {
                // The row id is the last path segment of the returned contact URI. Column "data1"
                // in the phone data table holds the number. If the cursor is empty, no event is
                // raised.
                var cursor = ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, null, "_id=?", new[] { data.Data.LastPathSegment }, null);
                if (cursor.MoveToFirst())
                {
                    string phoneNumber = cursor.GetString(cursor.GetColumnIndex("data1"));
                    NumberPickedEventHandler?.Invoke(this, phoneNumber);
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Forwarding to MAUI first lets its pending permission requests complete before the
            // status checks below run.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Runs for every permission result, whatever the request code. It checks when-in-use
            // access first, then always access, and centres the map camera if either one is
            // granted. This work happens off the UI thread.
            Task.Run(async () =>
            {
                bool isGranted = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() == PermissionStatus.Granted;
                if (!isGranted)
                    isGranted = await Permissions.CheckStatusAsync<Permissions.LocationAlways>() == PermissionStatus.Granted;

                if (isGranted)
                {
                    await NavigationManager?.CenterCameraOnCurrentPosition();
                }
            });

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Each += here has a matching -= in OnStop. Handlers are attached only while the
            // activity is started, so events raised while it is stopped produce no modal or
            // navigation.
            BellaUserHelper.Instance.UserDataWipedUserNotification += OnUserDataWipedUserNotification;
            BellaUserHelper.Instance.ContentUpdatedEventHandler += OnUserContentUpdated;
            BellaTicketHelper.Instance.TicketBlacklistedEventHandler += OnTicketBlacklisted;
            RegisterForBuyEvents();

            // These three calls run one after another on a background thread: the bearer metadata
            // update, then the analytics metadata, then the push registration.
            Task.Run(async () =>
            {
                await BearerService.UpdateBearerMetadataAsync(CustomApplication.GetDeviceMetadata());
                await AnalyticsHelper.Instance.SetMetaForAppCenter().ConfigureAwait(false);
                await RemoteNotificationService.Instance.CreateOrUpdateRegistration();
            });

            FavoriteHelper.Instance.LineExtractionEventHandler += OnLineExtractionFinished;
            FavoriteHelper.Instance.SyncFavoriteLineWatchersAsync().FireAndForgetSafeAsync(typeof(MainActivity), false);
            StopPointHelper.Instance.StopPointMapData().FireAndForgetSafeAsync(typeof(MainActivity), false);
            // The ticket fetch is started but not awaited.
            FavoriteTicketHelper.Instance.GetAllFavoriteTicketsAsync(false);
        }

        private async void OnUserContentUpdated(object sender, EventArgs e)
        {
            await AnalyticsHelper.Instance.SetMetaForAppCenter().ConfigureAwait(false);
        }

        // The favorite is stored first, and then the push registration is refreshed. A failure in
        // either step is reported to analytics and swallowed, because an exception escaping an
        // async void handler would otherwise be rethrown on the synchronization context.
        private async void OnLineExtractionFinished(object sender, Favorite favorite)
        {
            try
            {
                await FavoriteHelper.Instance.StoreAsync(favorite);
                await RemoteNotificationService.Instance.CreateOrUpdateRegistration().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                AnalyticsHelper.Instance.SendException(typeof(FavoriteTabFragment), "Unknown error occured when extracting lines from favorite", ex, false, nameof(OnLineExtractionFinished));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Favorites and line watchers are resynced on every resume, not only on first start.
            // The clock check can use NavigationManager here because OnCreate always runs before
            // OnResume.
            FavoriteHelper.Instance.SyncFavoritesAsync(false).FireAndForgetSafeAsync(typeof(MainActivity), false);
            FavoriteHelper.Instance.SyncFavoriteLineWatchersAsync().FireAndForgetSafeAsync(typeof(MainActivity), false);
            DetectTimeTampering();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // These removals mirror the subscriptions in OnStart, so the singleton helpers stop
            // calling into, and referencing, a stopped activity.
            BellaUserHelper.Instance.UserDataWipedUserNotification -= OnUserDataWipedUserNotification;
            BellaUserHelper.Instance.ContentUpdatedEventHandler -= OnUserContentUpdated;
            BellaTicketHelper.Instance.TicketBlacklistedEventHandler -= OnTicketBlacklisted;
            FavoriteHelper.Instance.LineExtractionEventHandler -= OnLineExtractionFinished;
            UnRegisterForBuyEvents();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Configurations.InitializeScaling();
            // Unsubscribing before subscribing stops a re-created activity from registering the
            // network listener twice.
            NetworkService.Instance.UnsubscribeNetworkEvent();
            NetworkService.Instance.SubscribeNetworkEvent();

            DeviceMetadata metadata = CustomApplication.GetDeviceMetadata();
            CustomApplication.SetIntPreference(CustomApplication.LastBuildVersionStartedKey, metadata.AppBuildNo);
            // The metadata update is not awaited; OnCreate continues while it runs.
            BearerService.UpdateBearerMetadataAsync(metadata).ConfigureAwait(false);

            // Passing null instead of savedInstanceState keeps the framework from restoring saved
            // fragments. A non-null saved state is handled further down by resetting navigation.
            base.OnCreate(null);
            // MAUI's platform helpers must be initialised before the Permissions calls in
            // OnRequestPermissionsResult.
            Platform.Init(this, null);

            // The system setting is on a 0–255 scale; dividing by 255 converts it to the 0–1 range
            // that window brightness uses.
            _brightness = Settings.System.GetInt(ContentResolver, "screen_brightness") / 255f;

            // The layout must be set before any FindViewById call below, or those lookups return
            // null.
            SetContentView(Resource.Layout.Main);

            NavigationManager = new NavigationManager(this);

            _mainContent = FindViewById<RelativeLayout>(Resource.Id.main_content);
            _navStart = FindViewById<BottomNavigationItemView>(Resource.Id.nav_start);
            _navTravel = FindViewById<BottomNavigationItemView>(Resource.Id.nav_travel);
            _navTicket = FindViewById<BottomNavigationItemView>(Resource.Id.nav_ticket);
            _navFavorites = FindViewById<BottomNavigationItemView>(Resource.Id.nav_favorites);
            _navSettings = FindViewById<BottomNavigationItemView>(Resource.Id.nav_settings);

            BottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            // Titles are set by index, which assumes the menu order is start, travel, ticket,
            // favourite, company. Reordering the menu would mislabel the tabs.
            BottomNavigationView.Menu.GetItem(0).SetTitle(Strings.SharedStartHeader);
            BottomNavigationView.Menu.GetItem(1).SetTitle(Strings.SharedTravelHeader);
            BottomNavigationView.Menu.GetItem(2).SetTitle(Strings.SharedTicketHeader);
            BottomNavigationView.Menu.GetItem(3).SetTitle(Strings.SharedFavoriteHeader);
            BottomNavigationView.Menu.GetItem(4).SetTitle(Strings.SharedMycompanynameHeader);
            // Turning off state saving keeps the bar from restoring a previously selected item on
            // its own.
            BottomNavigationView.SaveEnabled = false;
            BottomNavigationView.SetOnNavigationItemSelectedListener(this);

            // When the keyboard opens, the window pans instead of resizing.
            Window.SetSoftInputMode(SoftInput.AdjustPan);

            InitSpecificCulturesCalendarCrashFix();
            NFCDisabler.DisableNFC();

            // Any restored state is reported as an exception, and navigation is reset so the app
            // starts fresh.
            if (savedInstanceState != null)
            {
                AnalyticsHelper.Instance.SendException(typeof(MainActivity), "Main Activity woke up and tried to reopen saved instance state. We dont handle that right now so we will reboot app instead.", new OpenSavedInstanceAndroidException(), false, nameof(OnCreate));
                NavigationManager.Reset();
            }

            var backPressedCallback = new MyOnBackPressedCallback(NavigationManager, this, true);
            OnBackPressedDispatcher.AddCallback(backPressedCallback);

            // The outcome of this request arrives in OnRequestPermissionsResult.
            ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.AccessFineLocation, Android.Manifest.Permission.AccessCoarseLocation }, LocationPermissionRequestCode);
        }

        public void ToggleBrightness()
        {
            // On the ticket tab the screen is forced to full brightness and kept on. On any other
            // tab, the captured brightness is restored and keep-on is cleared.
            if (BottomNavigationView.SelectedItemId == Resource.Id.nav_ticket)
            {
                Window.Attributes.ScreenBrightness = 1f;
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            else
            {
                Window.Attributes.ScreenBrightness = _brightness;
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        public void DisableTabBarAndMainContent()
        {
            _navStart.Clickable = false;
            _navTravel.Clickable = false;
            _navTicket.Clickable = false;
            _navFavorites.Clickable = false;
            _navSettings.Clickable = false;

            // NoHideDescendants removes each view and all of its children from accessibility
            // services while it is locked. EnableTabBarAndMainContent sets them back to Yes.
            _mainContent.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
            _navStart.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
            _navTravel.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
            _navTicket.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
            _navFavorites.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
            _navSettings.ImportantForAccessibility = ImportantForAccessibility.NoHideDescendants;
        }

        public void EnableTabBarAndMainContent()
        {
            _navStart.Clickable = true;
            _navTravel.Clickable = true;
            _navTicket.Clickable = true;
            _navFavorites.Clickable = true;
            _navSettings.Clickable = true;

            _mainContent.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _navStart.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _navTravel.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _navTicket.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _navFavorites.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _navSettings.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        private void RegisterForBuyEvents()
        {
            // Every handler added here must also be removed in UnRegisterForBuyEvents; adding a
            // line in one method means adding the matching line in the other.
            BellaTicketHelper.Instance.BuyTicketBuyingEventHandler += OnBuyTicketBuying;
            BellaTicketHelper.Instance.BuyTicketVerifyingEventHandler += OnBuyTicketVerifying;
            BellaTicketHelper.Instance.BuyTicketFailedEventHandler += OnBuyTicketFailed;
            BellaTicketHelper.Instance.BuyTicketDoneEventHandler += OnBuyTicketDone;
            BellaTicketHelper.Instance.SyncVoucherOrHospitalTicketsDoneEventHandler += OnSyncVoucherOrHospitalTicketDone;
            BellaTicketHelper.Instance.SyncVoucherTicketsFailedEventHandler += OnSyncVoucherTicketsFailedEventHandler;
            TravelFundHelper.Instance.FillTravelFundStartEventHandler += OnFillTravelFundStartEventHandler;
            TravelFundHelper.Instance.FillTravelFundDoneEventHandler += OnFillTravelFundDoneEventHandler;
            TravelFundHelper.Instance.FillTravelFundFailedEventHandler += OnFillTravelFundFailedEventHandler;
            AndroidPaymentHelper.Instance.NetsPaymentPageEventHandler += OnNetsPaymentPage;
        }

        private void UnRegisterForBuyEvents()
        {
            BellaTicketHelper.Instance.BuyTicketBuyingEventHandler -= OnBuyTicketBuying;
            BellaTicketHelper.Instance.BuyTicketVerifyingEventHandler -= OnBuyTicketVerifying;
            BellaTicketHelper.Instance.BuyTicketFailedEventHandler -= OnBuyTicketFailed;
            BellaTicketHelper.Instance.BuyTicketDoneEventHandler -= OnBuyTicketDone;
            BellaTicketHelper.Instance.SyncVoucherOrHospitalTicketsDoneEventHandler -= OnSyncVoucherOrHospitalTicketDone;
            BellaTicketHelper.Instance.SyncVoucherTicketsFailedEventHandler -= OnSyncVoucherTicketsFailedEventHandler;
            TravelFundHelper.Instance.FillTravelFundStartEventHandler -= OnFillTravelFundStartEventHandler;
            TravelFundHelper.Instance.FillTravelFundDoneEventHandler -= OnFillTravelFundDoneEventHandler;
            TravelFundHelper.Instance.FillTravelFundFailedEventHandler -= OnFillTravelFundFailedEventHandler;
            AndroidPaymentHelper.Instance.NetsPaymentPageEventHandler -= OnNetsPaymentPage;
        }

        // A Nets payment page opens in its web card; when the page returns, the purchase or the fill
        // is completed as after a return from Swish.
        private void OnNetsPaymentPage(object sender, (string Url, string Reference, PaymentAction Action) page)
        {
            // Any action other than BuyTicket is treated as a travel fund fill, both for the
            // header text and for how the purchase is completed.
            var ticket = page.Action == PaymentAction.BuyTicket;
            // The card is created and shown on the main thread because fragments must be handled
            // there.
            MainThread.BeginInvokeOnMainThread(() => NavigationManager.Show(new BuyWithNetsCardFragment(page.Url, page.Reference,
                ticket ? Strings.BuyticketcardBuyticketHeader : Strings.TravelfundscardHeader,
                (s, reference) =>
                {
                    // On success the web card is popped first. The ticket flow then calls Buy, and
                    // the fund flow calls CompleteSwishPurchase. The failure callback only pops
                    // the card.
                    NavigationManager.Pop();
                    (ticket ? BellaTicketHelper.Instance.Buy(reference) : TravelFundHelper.Instance.CompleteSwishPurchase(reference)).FireAndForgetSafeAsync(typeof(MainActivity));
                },
                (s, e) => NavigationManager.Pop())));
        }

        private void DetectTimeTampering()
        {
            // On first run (no stored value), the current adjusted UTC time is saved and no
            // warning is raised.
            string lastStartup = CustomApplication.GetStringPreference(Constants.Instance.SettingKeyLastStartup);
            if (string.IsNullOrEmpty(lastStartup))
            {
                CustomApplication.SetStringPreference(Constants.Instance.SettingKeyLastStartup, TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToUtcString());
                TimeTamperingWarning = false;
                return;
            }

            // If parsing fails, nothing is stored and the warning keeps its previous value.
            if (DateTime.TryParse(lastStartup, out DateTime lastStartupTime))
            {
                // TryParse returns Local kind when the text carries a zone designator such as Z or
                // an offset, so such values are converted back to UTC before comparing. A value
                // with Unspecified kind clears the warning but is not compared.
                if (lastStartupTime.Kind == DateTimeKind.Local)
                    lastStartupTime = lastStartupTime.ToUniversalTime();

                if (lastStartupTime.Kind != DateTimeKind.Utc)
                {
                    TimeTamperingWarning = false;
                }
                else if (lastStartupTime > TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)
                {
                    TimeTamperingWarning = true;
                    NavigationManager.ShowMessageModal(string.Empty, Strings.tamperingDetected, null);
                }
                else
                {
                    CustomApplication.SetStringPreference(Constants.Instance.SettingKeyLastStartup, TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToUtcString());
                    TimeTamperingWarning = false;
                }
            }
        }

        private void OnFillTravelFundStartEventHandler(object sender, EventArgs e)
        {
            NavigationManager.ShowLoaderModal(Strings.TravelfundLoadingTitle, "");
        }

        private void OnFillTravelFundDoneEventHandler(object sender, int fillAmount)
        {
            // Hiding the loader and clearing the stack happen inside the posted block. The
            // confirmation modal is called outside it, with fillAmount as the format argument.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NavigationManager.HideLoaderModal();
                NavigationManager.PopAll();
            });
            NavigationManager.ShowMessageModal(Strings.ConfirmTravelfundsRefillHeader, string.Format(Strings.ConfirmTravelfundsRefill, fillAmount), null);
        }

        private void OnFillTravelFundFailedEventHandler(object sender, EventArgs args)
        {
            NavigationManager.ShowErrorModal(Strings.purchaseErrorTitle);
        }

        private void OnBuyTicketBuying(object sender, EventArgs args)
        {
            NavigationManager.ShowLoaderModal(Strings.buyTicketBuying, "");
        }

        private void OnBuyTicketVerifying(object sender, BuyTicketVerifyingEventArgs buyTicketVerifyingEvent)
        {
            NavigationManager.ShowLoaderModal(Strings.buyTicketVerifying, "");
        }

        private void OnBuyTicketFailed(object sender, BuyTicketFailedEventArgs buyTicketFailedEvent)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NavigationManager.HideLoaderModal();
                // A null Error falls through to the general branch. An AccountRequired error
                // clears the stack and opens the create-account card instead of showing an error
                // message.
                if (buyTicketFailedEvent.Error != null && buyTicketFailedEvent.Error.ErrorCode == PELVARA.Api.DTO.Error.BackendErrorCode.AccountRequired)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        NavigationManager.PopAll();
                        NavigationManager.Show(new CreateAccountCardFragment(), false, false);
                    });
                }
                else
                {
                    // Tickets and travel funds are resynced before the purchase error message is
                    // shown.
                    BellaTicketHelper.Instance.RequestSync(false);
                    ((ISyncableHelper)TravelFundHelper.Instance).RequestSync(false);
                    NavigationManager.ShowMessageModal(Strings.purchaseErrorTitle, buyTicketFailedEvent.Message, null);
                }
            });
        }

        private void OnSyncVoucherTicketsFailedEventHandler(object sender, SyncVoucherTicketsFailedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NavigationManager.HideLoaderModal();
            });

            // IsHospital picks the medical error text; otherwise the voucher-code error text is
            // shown.
            if (e.IsHospital)
                NavigationManager.ShowMessageModal(Strings.VouchercardMedicalErrorHeading, Strings.VouchercardMedicalErrorDescription, null);
            else
                NavigationManager.ShowMessageModal(Strings.VouchercardVoucherCodeErrorHeading, Strings.VouchercardVoucherCodeErrorDescription, null);
        }

        private void OnSyncVoucherOrHospitalTicketDone(object sender, SyncVoucherOrHospitalTicketsDoneEventArgs voucherArgs)
        {
            // Tickets are resynced, the stack is cleared, and the ticket tab opens on the ticket
            // id from the event.
            BellaTicketHelper.Instance.RequestSync(false);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NavigationManager.HideLoaderModal();
                NavigationManager.PopAll();
                NavigationManager.ChangeTabToTicketsWithTicketId(voucherArgs.TicketId);
            });
        }

        private void OnBuyTicketDone(object sender, BuyTicketDoneEventArgs buyTicketDoneEvent)
        {
            // Unlike the voucher path, a completed purchase also resyncs the travel fund before
            // opening the bought ticket on the ticket tab.
            BellaTicketHelper.Instance.RequestSync(false);
            ((ISyncableHelper)TravelFundHelper.Instance).RequestSync(false);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NavigationManager.HideLoaderModal();
                NavigationManager.PopAll();
                NavigationManager.ChangeTabToTicketsWithTicketId(buyTicketDoneEvent.Ticket.Id);
            });
        }

        private void OnUserDataWipedUserNotification(object sender, UserDataWipedUserNotificationEventArgs e)
        {
            // Only the UserBlacklisted reason gets its own text; every other reason shows the
            // generic logged-out message.
            if (e.Reason == ErrorCode.UserBlacklisted)
                NavigationManager.ShowMessageModal(Strings.UserBlacklistedTitle, Strings.UserBlacklisted, null);
            else
                NavigationManager.ShowMessageModal(Strings.LoggedoutmodalLoggedoutHeader, Strings.LoggedoutmodalLoggedoutText, null);
        }

        private void OnTicketBlacklisted(object sender, EventArgs e)
        {
            // Goes through NavigationHelper.NavigationManager rather than this activity's
            // NavigationManager field.
            NavigationHelper.NavigationManager.ShowMessageModal(Strings.LockedticketmodalLockedticketHeader, Strings.LockedticketmodalLockedticketText, null);
        }

        private void SetCardTopOffset(LinearLayout card)
        {
            FrameLayout topOffset = card.FindViewById<FrameLayout>(Resource.Id.card_top_offset);
            // The card's top spacer is sized to the status bar height.
            topOffset.LayoutParameters.Height = Configurations.StatusBarHeight;
        }

        private void SetCardsTopOffset()
        {
            LinearLayout card = FindViewById<LinearLayout>(Resource.Id.card_container);
            SetCardTopOffset(card);
            LinearLayout overlayCard = FindViewById<LinearLayout>(Resource.Id.card_container_overlay);
            SetCardTopOffset(overlayCard);
        }

        // The status bar height is stored from the top system inset, and both card containers,
        // normal and overlay, are resized to match it. The insets are returned unchanged.
        public WindowInsets OnApplyWindowInsets(View v, WindowInsets insets)
        {
            Configurations.StatusBarHeight = insets.SystemWindowInsetTop;
            SetCardsTopOffset();
            return insets;
        }

        private static void InitSpecificCulturesCalendarCrashFix()
        {
            // For a Thai or Saudi Arabic default locale, one instance of that region's calendar
            // class is created and thrown away. Any other locale does nothing.
            string locale = Locale.Default.ToString();
            switch (locale)
            {
                case "th_TH":
                    new ThaiBuddhistCalendar();
                    break;
                case "ar_SA":
                    new UmAlQuraCalendar();
                    break;
            }
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            // While a card is open, returning false tells the bar not to select the tapped item,
            // so the current tab stays as it is.
            if (NavigationManager.CurrentCard != null)
                return false;

            switch (item.ItemId)
            {
                case Resource.Id.nav_start:
                    NavigationManager.ChangeTabTo(Tab.Start);
                    break;
                case Resource.Id.nav_travel:
                    NavigationManager.ChangeTabTo(Tab.Travel);
                    break;
                case Resource.Id.nav_ticket:
                    NavigationManager.ChangeTabTo(Tab.Tickets);
                    break;
                case Resource.Id.nav_favorites:
                    NavigationManager.ChangeTabTo(Tab.Favourites);
                    break;
                case Resource.Id.nav_settings:
                    NavigationManager.ChangeTabTo(Tab.Company);
                    break;
            }
            // Returning true marks the tapped item as selected, even for an id that matches none
            // of the cases.
            return true;
        }

        private class MyOnBackPressedCallback : OnBackPressedCallback
        {
            private NavigationManager _navigationManager;
            private Activity _mainActivity;

            public MyOnBackPressedCallback(NavigationManager manager, Activity mainActivity, bool enabled) : base(enabled)
            {
                _navigationManager = manager;
                _mainActivity = mainActivity;
            }

            /// <summary>
            /// Back first pops one entry from the visited stack. When that stack is empty, an open
            /// card closes all cards. Only when neither applies does back finish the activity.
            /// </summary>
            public override void HandleOnBackPressed()
            {
                if (_navigationManager.VisitedStack.Count > 0)
                    _navigationManager.Pop(null);
                else if (_navigationManager.CurrentCard != null)
                    _navigationManager.PopAll();
                else
                    _mainActivity.Finish();
            }
        }
    }
}
