/*
 * Holds the app's settings in one lazily created object that is read through Instance. Deployment
 * values are read from environment variables once, when the object is built, and fall back to an
 * empty string. Every other value is fixed in its initializer. ToString walks all public instance
 * properties by reflection and prints each one as a line, skipping three secret ones, so a new
 * property shows up there without extra code.
 */
using System.Reflection;
using System.Text;
using PELVARA.App.Portable.Design;

namespace PELVARA.App.Portable
{
    /// <summary>
    /// The app's settings. Values that belong to a deployment come from environment variables and
    /// are empty (off) when unset; the rest are plain values. Delays are in milliseconds, intervals
    /// in seconds unless the name says otherwise.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// With its default mode, Lazy&lt;T&gt; builds the object only once, even when several
        /// threads ask for it at the same time.
        /// </summary>
        private static readonly Lazy<Constants> _instance = new Lazy<Constants>(() => new Constants());

        public static Constants Instance => _instance.Value;

        /// <summary>
        /// Because of private protected, only subclasses in this assembly can create another
        /// instance; all other code goes through Instance.
        /// </summary>
        private protected Constants()
        {
        }

        /// <summary>
        /// An unset variable yields an empty string rather than null, so callers can test the value
        /// with IsNullOrEmpty and need no null check.
        /// </summary>
        private static string FromEnvironment(string name) => Environment.GetEnvironmentVariable(name) ?? string.Empty;

        // Deployment settings.
        public string ApiUrlBase { get; } = FromEnvironment("PELVARA_API_URL");
        public string ChecksumSecret { get; } = FromEnvironment("PELVARA_CHECKSUM_SECRET");
        public string SentryDsn { get; } = FromEnvironment("PELVARA_SENTRY_DSN");
        public string AppCenterSecretAndroid { get; } = FromEnvironment("PELVARA_APPCENTER_SECRET");
        public string GoogleProjectNumber { get; } = FromEnvironment("PELVARA_GOOGLE_PROJECT");

        // Build flavour and features.
        public bool IsTestApp { get; } = true;
        public bool EnableHiddenAppInfo { get; } = true;
        public bool ShowIntroSlides { get; } = true;
        public bool IsVoucherEnabled { get; } = true;
        public bool IsSubscriptionEnabled { get; } = true;
        public bool IsTravelFundEnabled { get; } = true;
        public bool IsMedicalTripEnabled { get; } = true;
        public bool IsLineWatcherEnabled { get; } = true;
        public bool IsSPICGeneralInfoEnabled { get; } = true;
        public bool IsSPICDisturbanceInfoEnabled { get; } = true;
        public bool IsTrafficInformationMenuOptionEnabled { get; } = true;

        // Sync retries: each failed sync waits its delay, then the delay grows by the factor until the max.
        public int FavoriteRetryDelay { get; } = 5000;
        public int TicketRetryDelay { get; } = 5000;
        public int TicketTypeRetryDelay { get; } = 5000;
        public int TravelFundRetryDelay { get; } = 5000;
        public int UserStatusRetryDelay { get; } = 5000;
        public int TrafficTypeRetryDelay { get; } = 5000;
        public int ServiceInformationRetryDelay { get; } = 5000;
        public int DeviationRetryDelay { get; } = 5000;
        /// <summary>
        /// Per the group comment this is a factor, not a percent. A 5000 ms delay becomes 7500,
        /// then 11250, then 16875, and goes on growing until it reaches the 300000 ms (five minute)
        /// cap below.
        /// </summary>
        public double StatusRetryDelayIncreasePercent { get; } = 1.5;
        public int StatusRetryDelayMaxTime { get; } = 300000;

        // Resync intervals and timers.
        public int FavoriteResyncIntervalSeconds { get; } = 30;
        public int FavoriteInfoMaxCacheMinutes { get; } = 10;
        public int SavedJourneyResyncIntervalSeconds { get; } = 30;
        public int StopPointResyncIntervalSeconds { get; } = 30;
        public int RefreshButtonTimerSeconds { get; } = 30;
        public int SavedJourneyExpirationMinutes { get; } = 30;
        public long DoubleTapDelay { get; } = 500;

        // Purchase limits.
        public int PurchaseUpperLimit { get; } = 10;
        public int IndividualMaxNumberOfTravellers { get; } = 10;
        public int TravelFundLoadLimitMin { get; } = 100;
        public int TravelFundLoadLimitMax { get; } = 2000;
        public int MinimumVoucherCodeLength { get; } = 6;
        public int MaximumVoucherCodeLength { get; } = 12;
        public string MedicalPrefix { get; } = "MED";
        public int FavoritesMaxAmount { get; } = 50;

        // Line watchers and disturbance subscriptions.
        public int LineWatcherDaysToExpiration { get; } = 30;
        /// <summary>
        /// Together these four values make the default line-watcher window 05:00 to 08:00 UTC.
        /// </summary>
        public int LineWatcherDefaultStartHourUtc { get; } = 5;
        public int LineWatcherDefaultStartMinuteUtc { get; } = 0;
        public int LineWatcherDefaultEndHourUtc { get; } = 8;
        public int LineWatcherDefaultEndMinuteUtc { get; } = 0;
        public bool IsDisturbanceSubscriptionTimeRestricted { get; } = true;
        public TimeSpan DisturbanceSubscriptionMinTime { get; } = TimeSpan.Zero;
        /// <summary>
        /// With the zero minimum, a subscription time lies between 00:00 and 23:59.
        /// </summary>
        public TimeSpan DisturbanceSubscriptionMaxTime { get; } = new TimeSpan(23, 59, 0);

        // Device certificate.
        public int CertificateExpireDaysLeftUntilRefresh { get; } = 30;

        // Notifications and preference keys.
        public string NotificationTicketChannelId { get; } = "tickets";
        public string NotificationDeviationChannelId { get; } = "deviations";
        public int NotificationIdTicketSummary { get; } = 1000;
        public int NotificationIdDeviationSummary { get; } = 2000;
        public int NotificationIdAlert { get; } = 3000;
        public string RemoteNotificationDeviceHandle { get; } = "RemoteNotificationDeviceHandle";
        public string RemoteNotificationRegistrationId { get; } = "RemoteNotificationRegistrationId";
        public string SettingKeyLastStartup { get; } = "LastStartup";
        public string LastBuildVersionStartedKey { get; } = "LastBuildVersionStarted";
        public string TicketIdKey { get; } = "TicketId";
        public string ShowTicketsKey { get; } = "ShowTickets";

        // Journey presentation.
        public int NumberOfChangesPerRow { get; } = 4;
        /// <summary>
        /// This starts empty. The list and dictionaries here are mutable and shared by every reader
        /// of Instance, so anything added to them is seen across the app.
        /// </summary>
        public List<int> TrafficTypeIdsThatNeedsSeparateRow { get; } = new List<int>();
        public string StandardFillColor { get; } = "#1565c0";
        public Dictionary<string, string> LineTextColors { get; } = new Dictionary<string, string>();
        public Dictionary<string, LineColors> LineBackgroundColors { get; } = new Dictionary<string, LineColors>();

        // Map.
        public double MapDefaultLatitude { get; } = 59.3293;
        public double MapDefaultLongitude { get; } = 18.0686;
        public float MapDefaultZoom { get; } = 12f;
        public float ShowStopPointZoomThreshold { get; } = 14f;
        public double StopPointsMinLat { get; } = 55.0;
        public double StopPointsMaxLat { get; } = 69.1;
        public double StopPointsMinLng { get; } = 10.9;
        public double StopPointsMaxLng { get; } = 24.2;
        public int StopPointDensityThreshold { get; } = 200;
        public int StopPointDensityDistance { get; } = 5;

        /// <summary>
        /// Each setting on its own line as "Name: value", secrets left out; shown in the hidden app info.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            // Reflection picks up every public instance property, including any added later, so a
            // new secret has to be added to the skip test below to stay out of the text.
            foreach (var property in typeof(Constants).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // nameof keeps the skip list tied to the property names, so renaming one of them
                // cannot quietly let it through.
                if (property.Name is nameof(ChecksumSecret) or nameof(AppCenterSecretAndroid) or nameof(SentryDsn))
                {
                    continue;
                }
                // Interpolation calls ToString, so the list and dictionaries print their type
                // name, not their contents; an unset deployment value prints as nothing after the
                // colon.
                builder.AppendLine($"{property.Name}: {property.GetValue(this)}");
            }
            return builder.ToString();
        }
    }
}
