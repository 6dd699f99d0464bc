/*
 * Runs TicketNotificationFactory's update as JobIntentService work. EnqueueWork schedules it under
 * a fixed job id, and OnHandleWork performs it, reporting failures instead of letting them escape.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Business.TicketNotifications
{
    [Service(Name = "se.ul.app.TicketNotificationIntentService", Permission = "android.permission.BIND_JOB_SERVICE", Exported = true)]
    public class TicketNotificationIntentService : JobIntentService
    {
        /// <summary>
        /// All work for this service is enqueued under this one job id.
        /// </summary>
        public const int JobId = 1337;

        public static void EnqueueWork(Context context, Intent work)
        {
            // The Java class handle tells JobIntentService which service to start.
            var javaClass = Java.Lang.Class.FromType(typeof(TicketNotificationIntentService));
            try
            {
                // Enqueue failures are reported as fatal but not rethrown, so the caller carries
                // on.
                EnqueueWork(context, javaClass, JobId, work);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(TicketNotificationIntentService),
                    "Failed to EnqueueWork for TicketNotificationIntentService", e, 
                    isFatal: true, extraInfo: "EnqueueWork");
            }
        }

        /// <summary>
        /// Runs on a background thread and waits for the update, so the job is only treated as
        /// finished once the work is done.
        /// </summary>
        protected override void OnHandleWork(Intent p0)
        {
            try
            {
                TicketNotificationFactory.UpdateTicketNotificationsAsync().GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                // Errors are written to the console and reported as non-fatal, so the job still
                // finishes normally.
                Console.WriteLine(e);
                AnalyticsHelper.Instance.SendException(typeof(TicketNotificationIntentService),
                    "Failed to update ticket notifications in TicketNotificationIntentService", e,
                    isFatal: false, extraInfo: "OnHandleWork");
            }
        }
    }
}
