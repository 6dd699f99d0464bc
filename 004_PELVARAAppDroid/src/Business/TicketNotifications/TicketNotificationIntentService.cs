using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Business.TicketNotifications
{
    /// <summary>
    /// JobIntentService needs BIND_JOB_SERVICE so the job scheduler can bind to it.
    /// </summary>
    [Service(Name = "se.ul.app.TicketNotificationIntentService", Permission = "android.permission.BIND_JOB_SERVICE", Exported = true)]
    public class TicketNotificationIntentService : JobIntentService
    {
        /// <summary>
        /// The job id has to stay the same for every enqueue of this service.
        /// </summary>
        public const int JobId = 1337;

        public static void EnqueueWork(Context context, Intent work)
        {
            var javaClass = Java.Lang.Class.FromType(typeof(TicketNotificationIntentService));
            try
            {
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
        /// async void: an exception thrown again here cannot be caught by the caller, and the job
        /// is treated as finished at the first await.
        /// </summary>
        protected override async void OnHandleWork(Intent p0)
        {
            try
            {
                await TicketNotificationFactory.UpdateTicketNotificationsAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
