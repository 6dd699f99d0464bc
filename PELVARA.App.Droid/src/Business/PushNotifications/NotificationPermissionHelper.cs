/*
 * Decides whether the app may post notifications and asks the user only when needed. HasPermission
 * prompts directly through the platform permission API. RequestPermissionForLineWatcherAsync skips
 * the prompt when there are no line watchers and otherwise hands off to RequestPermissionAsync.
 * That method checks the current status first, prompts on the main thread, logs failures and
 * reports refused prompts to analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using PELVARA.App.Portable.Business.Entities;
using Microsoft.Maui.ApplicationModel;
using System.Linq;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Utilities;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Business.PushNotifications
{
    public class NotificationPermissionHelper
    {
        /// <summary>
        /// Shared logger used by every static method in this helper.
        /// </summary>
        private static readonly ILogger Logger = AppLoggerProvider.GetLogger(typeof(NotificationPermissionHelper).FullName);
        /// <summary>
        /// Requests permission to show notifications and returns whether it is granted
        /// </summary>
        /// <returns>True if permission is granted, otherwise false</returns>
		public  static async Task<bool> HasPermission()
		{
			var permission = await Permissions.RequestAsync<Permissions.PostNotifications>();

			return permission == PermissionStatus.Granted;
		}

        /// <summary>
        /// Request permissions if LineWatchers are not empty
        /// </summary>
        /// <param name="watchers">list of watchers to check length for</param>
        /// <returns>true if there are no watchers or permission is granted, else false</returns>
        public static async Task<bool> RequestPermissionForLineWatcherAsync(IList<FavoriteLineWatcher> watchers)
        {
            // A null or empty list needs no notifications, so it counts as success without showing
            // any system prompt.
            if (watchers is null || watchers.Count == 0)
            {
                Logger.LogDebug("Not subscribing to any LineWatchers. Ignoring to ask about notification entitlement");
                return true;
            }

            return await RequestPermissionAsync();
        }

        /// <summary>
        /// Request permission from User
        /// </summary>
        /// <returns>true if permission granted else false</returns>
        private static async Task<bool> RequestPermissionAsync()
        {
            // Set from inside the main-thread lambda. The InvokeOnMainThreadAsync call is awaited,
            // so the value is final when it is returned.
            bool success = false;
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    PermissionStatus start = await Permissions.CheckStatusAsync<Permissions.PostNotifications>();
                    Logger.LogDebug("Checking current permission for Notification. Response={Response}", start);
                    // An already granted permission returns without prompting and without sending
                    // the denial analytics event.
                    if (start == PermissionStatus.Granted)
                    {
                        success = true;
                        return;
                    }

                    Logger.LogDebug("Requesting permission for PostNotification.");
                    PermissionStatus response = await Permissions.RequestAsync<Permissions.PostNotifications>();
                    Logger.LogDebug("Got permission response Response={Response}", response);
                    success = response == PermissionStatus.Granted;

                    // Only a refused prompt is reported here. Thrown exceptions skip this event
                    // and are just logged.
                    if (success is false)
                    {
                        DiagnosticManager.Instance.SendEvent(new AnalyticsEventArgs(Portable.Utilities.AnalyticsConstants.EventName.NotificationPermissionDeniedAmbassador));
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // Each catch swallows its exception and leaves success false, so callers treat
                    // a failure to check or request as a denied permission.
                    Logger.LogError("Notification not supported on device {Message}", fnsEx.Message);
                }
                catch (PermissionException pEx)
                {
                    Logger.LogError("Notification not permitted on device {Message}", pEx.Message);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Unable to get Notification {Message}", ex.Message);
                }
            });

            return success;
        }
    }
}
