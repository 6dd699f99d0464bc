/*
 * Reports diagnostics to Sentry. Start initializes the SDK from the DSN given to the constructor
 * and then sets up the user scope in the background. SendException either records a known
 * exception as an error breadcrumb or captures it as an event with context about the message,
 * connectivity, backend reachability and foreground state. Analytics events and navigation are
 * recorded only as info breadcrumbs, which the SDK attaches to later captured events. The user is
 * identified by user id, or by a SHA-256 hash of the bearer token when no user exists.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using Sentry;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Error;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Services
{
    class SentryDiagnosticService : IDiagnostic
    {
        private readonly string _sentryDns;

        /// <summary>
        /// Lists the exceptions that become breadcrumbs instead of events. A null set marks every
        /// instance of that type, while a set marks only messages that contain one of its
        /// fragments, compared case-insensitively. The lookup uses the exact runtime type, so
        /// subclasses of a listed type are captured as events. For example, a SQLiteException with
        /// "No more rows available" becomes a breadcrumb.
        /// </summary>
        static readonly Dictionary<Type, HashSet<string>?> BreadcrumbExceptionTypes = new Dictionary<Type, HashSet<string>?>{
            //Stable db exceptions happening for existent users
            { typeof(SQLiteException), new HashSet<string>{
                "not an error",
                "no more rows available",
                "another row available",
                "unique constraint failed: bellaticket.id"
            } },
            { typeof(ECDHSigningException), new HashSet<string> {
                "oj, något gick fel. (felkod: 1)"
            } },
            { typeof(JourneyNullForDescriptionCardException), null },
            // Known peristent events
            { typeof(BearerTokenMissing), new HashSet<string> {
                "could not find any bearer for user"
            } },
            { typeof(BackendErrorException), new HashSet<string> {
                "no journey found between the selected traffic options or locations",
                "det finns inga biljetter att hämta för den angivna värdekoden just nu",
                "plats för avresa och resmål är samma",
                "hittar inte någon resa för valda trafikslag eller platser"
            } },
            { typeof(FailedToSetMetaForAppCenterException), null },
            { typeof(FeatureNotEnabledException), null},
            { typeof(PermissionException), null },
            { typeof(OperationCanceledException), null },
            { typeof(RemoteNotificationHandleIsNullException), null },
            { typeof(ServiceCallFailedException), null },
            { typeof(SyncRetryReachedMaxDelayException), null },
            { typeof(BearerTokenFoundAgain), null },
            { typeof(UpdateFromNonBearerAppException), null },
            { typeof(UserNotLoggedInForTravelFundException), null },
            { typeof(ItegrationTokenFailureException), null },
            { typeof(NotificationPermissionNotPermittedException), null },
            { typeof(PKSuppressionFailException), null },
            { typeof(OpenSavedInstanceAndroidException), null },
        };

        /// <summary>
        /// Only stores the DSN. Nothing is sent until Start has been called.
        /// </summary>
        public SentryDiagnosticService(string sentryDns)
        {
            _sentryDns = sentryDns;
        }

        public async Task Start()
        {
            SentrySdk.Init(o =>
            {
                o.Dsn = _sentryDns;
                o.AutoSessionTracking = true;
                o.Environment = Constants.Instance.IsTestApp ? "Debug" : "Release";
                // SampleRate applies to error events: every one is sent from the test app, and
                // about one in ten from the release app.
                o.SampleRate = Constants.Instance.IsTestApp ? 1f : 0.1f;
                // Stops the SDK from turning failed HTTP requests into events of their own.
                o.CaptureFailedRequests = false;

                // Combines the version and build strings, for example "2.3.0 (412)".
                o.Release = $"{AppInfo.VersionString} ({AppInfo.BuildString})";
            });

            // The scope setup is not awaited, so events captured before it finishes carry no user.
            FireAndForget.FireAndForgetSafeAsync(SetUpContext(), typeof(SentryDiagnosticService));
        }

        public async Task SetUpContext()
        {
            BellaUser? user = null;
            var bearerToken = "";
            // An existing user is identified by the token of their own bearer, and otherwise the
            // anonymous bearer's token is used.
            if (await BellaUserHelper.Instance.ExistsAsync())
            {
                user = await BellaUserHelper.Instance.GetUserAsync(false);
                bearerToken = await StorageManager.Instance.BearerRepository.GetBearerTokenForUserAsync(user?.UserId).ConfigureAwait(false);
            }
            else
            {
                bearerToken = await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync().ConfigureAwait(false);
            }

            SentrySdk.ConfigureScope(scope =>
            {
                var others = new Dictionary<string, string>{ { "URL", Constants.Instance.ApiUrlBase } };
                // Logged-in users get the token hash as an extra field next to their user id.
                // Anonymous users get the hash as their Id instead.
                if (user?.UserId != null) others["BearerToken"] = HashToken(bearerToken);
                // IpAddress is set to null explicitly so that no address is attached to the user.
                scope.User = new SentryUser
                {
                    IpAddress = null,
                    Id = user?.UserId ?? HashToken(bearerToken),
                    Other = others
                };
            });
        }

        /// <summary>
        /// Returns null for a null token, and otherwise the uppercase hex of the SHA-256 of its
        /// UTF-8 bytes, which is always 64 characters.
        /// </summary>
        private static string? HashToken(string? token)
        {
            if (token == null) return null;
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(token)));
        }

        public void SendException(Type type, string message, Exception ex, bool fatal, string memberName)
        {
            // A breadcrumb is not sent on its own, but travels with the next captured event, so
            // known exceptions leave a trace without creating an event.
            if (IsExceptionBreadCrumb(ex, message))
            {
                SentrySdk.AddBreadcrumb(
                    "A exception has occurred that has been marked as breadcrumb to Sentry.",
                    "known.exception",
                    "error",
                    new Dictionary<string, string>
                    {
                        { "Exception type", ex.GetType().Name },
                        { "Exception message", ex.Message }
                    },
                    BreadcrumbLevel.Error
                );
            }
            else 
                SentrySdk.CaptureException(ex, scope =>
                {
                    // The context is built at capture time, so the connectivity, backend and
                    // foreground values are those at the moment of the failure.
                    scope.Contexts["type"] = new
                    {
                        Message = message,
                        Type = type,
                        IsFatal = fatal,
                        NetworkAccess = $"{Connectivity.NetworkAccess}",
                        ConnectionProfiles = string.Join(", ", Connectivity.ConnectionProfiles.Select(x => x.ToString())),
                        HasTravelBackendConnection = $"{NetworkService.Instance.HasBackendConnection}",
                        IsInForeground = $"{!BackgroundTrackingService.IsInBackground}"
                    };
                });
        }

        public void SendEvent(AnalyticsEventArgs eventArgs)
        {
            // Uses the event type as the message and turns each parameter key and value into a
            // string.
            SentrySdk.AddBreadcrumb(eventArgs.EventType.ToString(), null, null, eventArgs.Parameters.ToDictionary(p => p.Key.ToString(), p => $"{p.Value}"), BreadcrumbLevel.Info);
        }

        public void SetCurrentCard(string className)
        {
            SentrySdk.AddBreadcrumb(
                "SetCurrentCard",
                "navigation",
                null,
                new Dictionary<string, string>
                {
                    { "Name", className }
                },
                BreadcrumbLevel.Info
            );
        }

        /// <summary>
        /// Same as SetCurrentCard but with the message "CurrentTab", so tab and card changes can be
        /// told apart in the navigation trail.
        /// </summary>
        public void SetCurrentTab(string className)
        {
            SentrySdk.AddBreadcrumb(
                "CurrentTab",
                "navigation",
                null,
                new Dictionary<string, string>
                {
                    { "Name", className }
                },
                BreadcrumbLevel.Info
            );
        }

        /// <summary>
        /// Checks in order: an unlisted type is false, a type with a null set is true, a
        /// BackendErrorException with a listed code is true, and otherwise a fragment must match.
        /// </summary>
        private static bool IsExceptionBreadCrumb(Exception ex, string msg) {
            bool isExceptionTypeExists = BreadcrumbExceptionTypes.TryGetValue(ex.GetType(), out HashSet<string>? compareStrings);
            if (!isExceptionTypeExists) return false;
            if (compareStrings == null) return true;

            // Lets a BackendErrorException count as a breadcrumb by its error code even when no
            // message fragment matches. For example, GetTicketValueCodeExpired is a breadcrumb
            // whatever its message says.
            if (IsBackendExceptionBreadcrumb(ex)) return true;
            
            return compareStrings.Any(bEx => msg.Contains(bEx, StringComparison.OrdinalIgnoreCase) || ex.Message.Contains(bEx, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsBackendExceptionBreadcrumb(Exception ex) {
            // Any code not listed, and any exception of another type, returns false, leaving the
            // decision to the fragment match.
            if (ex is BackendErrorException beex) {
                return beex.Error.ErrorCode switch {
                    BackendErrorCode.ApiRequestFailedWithUnknownBackendErrorCode => true,
                    BackendErrorCode.TokenErrorBackendAlreadyExists => true,
                    BackendErrorCode.TokenErrorPersonalnumberNotValid => true,
                    BackendErrorCode.TokenErrorInvalidLength => true,
                    BackendErrorCode.InvalidNINumber => true,
                    BackendErrorCode.FeedbackWasNotSent => true,
                    BackendErrorCode.FvyServiceNotAvailable => true,
                    BackendErrorCode.PermitAllInFileDoesNotExist => true,
                    BackendErrorCode.LocalStopsPressDataHasNotBeenLoadedYet => true,
                    BackendErrorCode.SatelightNotAvailable => true,
                    BackendErrorCode.WebshopNotOpenedSinceServiceNotAvailable => true,
                    BackendErrorCode.WebshopZoneNotOpenedSinceServiceNotAvailable => true,
                    BackendErrorCode.SingleTicketNotAvailableInFavorites => true,
                    BackendErrorCode.WebShopFvyTransactionsNotAvailable => true,
                    BackendErrorCode.SatelightEmpty => true,
                    BackendErrorCode.SatelightSerivceNotRunning => true,
                    BackendErrorCode.CodeListReturnedLessThanOneProduct => true,
                    BackendErrorCode.CodeListFromWebshopWasEmpty => true,
                    BackendErrorCode.CodeListFromWebshopWasEmptyAfterParsing => true,
                    BackendErrorCode.GetJourneyInvalidDateWasReceived => true,
                    BackendErrorCode.GetJourneyNoStopFound => true,
                    BackendErrorCode.GetJourneyInvalidZone => true,
                    BackendErrorCode.GetJourneyNoJourneyFound => true,
                    BackendErrorCode.GetJourneyFromSatelligSessionCouldNotBeFound => true,
                    BackendErrorCode.GetJourneyFromSatelightSessionInvalid => true,
                    BackendErrorCode.GetTicketPollerTimedOut => true,
                    BackendErrorCode.GetTicketPollerParseJSONError => true,
                    BackendErrorCode.GetTicketPollerUnknownError => true,
                    BackendErrorCode.GetTicketWebShopTimedOut => true,
                    BackendErrorCode.GetTicketWebShopTransactionsNullOrEmpty => true,
                    BackendErrorCode.GetTicketNoTicketPurchased => true,
                    BackendErrorCode.GetTicketWebShopTransactionNotFound => true,
                    BackendErrorCode.GetTicketWebShopTransactionFailed => true,
                    BackendErrorCode.GetTicketWebShopTransactionCancelled => true,
                    BackendErrorCode.GetTicketValueCodeNotFound => true,
                    BackendErrorCode.GetTicketValueCodeAlreadyUsed => true,
                    BackendErrorCode.GetTicketValueCodeExpired => true,
                    BackendErrorCode.GetTicketValueCodeInvalid => true,
                    BackendErrorCode.GetTicketNoTicketsForValueCode => true,
                    _ => false
                };
            }
            return false;
        }
    }
}
