// Stand-in for AndroidX.Core (ContextCompat, ViewCompat, ImageViewCompat, TextViewCompat, ActivityCompat, NotificationCompat, JobIntentService) and the small AndroidX widgets the app uses (ConstraintLayout, AppCompatImageView, SwipeRefreshLayout, VectorDrawableCompat).
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();

        public static ColorStateList? GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);

        public static Drawable? GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetBackground(Android.Views.View view, Drawable? background) => view.Background = background;

        public static void SetBackgroundTintList(Android.Views.View view, ColorStateList? tint) => view.BackgroundTintList = tint;

        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
    }
}

namespace AndroidX.Core.Widget
{
    public static class ImageViewCompat
    {
        public static void SetImageTintList(ImageView view, ColorStateList? tintList) => view.ImageTintList = tintList;
    }

    public static class TextViewCompat
    {
        public static void SetTextAppearance(TextView textView, int resId) => textView.SetTextAppearance(resId);
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
        }

        /// <summary>
        /// Asks the user for location permissions: the user answers as the host says (allows unless
        /// told otherwise), the answer is kept where Essentials' Permissions reads it, and the
        /// activity gets the result on the UI thread afterwards, as on Android.
        /// </summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            // Any permission other than fine or coarse location comes back denied in this stub,
            // and the location answer is awaited synchronously; Android asks the user about each
            // requested permission.
            var results = permissions.Select(p => p is Android.Manifest.Permission.AccessFineLocation or Android.Manifest.Permission.AccessCoarseLocation
                && Permissions.RequestAsync<Permissions.LocationWhenInUse>().Result == PermissionStatus.Granted ? Permission.Granted : Permission.Denied).ToArray();
            Android.Stub.Device.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    /// <summary>
    /// Builds notifications: title, text, icon, style lines and the action a tap runs.
    /// </summary>
    public static class NotificationCompat
    {
        public const int PriorityLow = -1;
        public const int PriorityDefault = 0;
        public const int VisibilitySecret = -1;

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context? context)
            {
            }

            public Builder(Context? context, string? channelId)
            {
                _notification.ChannelId = channelId;
            }

            public int Priority { get; private set; }

            public int Visibility { get; private set; }

            public string? Group { get; private set; }

            public Builder SetContentTitle(string? title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string? text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentIntent(PendingIntent? intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetStyle(Style? style)
            {
                if (style != null)
                {
                    _notification.Title ??= style.BigContentTitle;
                    _notification.Text ??= style.SummaryText;
                    foreach (var line in style.Lines) _notification.Lines.Add(line);
                }

                return this;
            }

            /// <summary>
            /// This setter and the other ones that just return this are ignored in this stub;
            /// AndroidX records them on the notification.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetPriority(int priority)
            {
                Priority = priority;
                return this;
            }

            public Builder SetDefaults(int defaults) => this;

            public Builder SetGroup(string? group)
            {
                Group = group;
                return this;
            }

            public Builder SetGroupSummary(bool isGroupSummary) => this;

            public Builder SetWhen(long when) => this;

            public Builder SetShowWhen(bool show) => this;

            public Builder SetTimeoutAfter(long durationMs) => this;

            public Builder SetVisibility(int visibility)
            {
                Visibility = visibility;
                return this;
            }

            /// <summary>
            /// Each call returns the same Notification this builder filled, so later setters change
            /// it; AndroidX builds a new Notification on every call.
            /// </summary>
            public Notification Build() => _notification;
        }

        public abstract class Style : Java.Lang.Object
        {
            internal string? BigContentTitle { get; set; }

            internal string? SummaryText { get; set; }

            internal List<string> Lines { get; } = new List<string>();
        }

        public class InboxStyle : Style
        {
            public InboxStyle SetBigContentTitle(string? title)
            {
                BigContentTitle = title;
                return this;
            }

            public InboxStyle SetSummaryText(string? text)
            {
                SummaryText = text;
                return this;
            }

            public InboxStyle AddLine(string? line)
            {
                Lines.Add(line ?? string.Empty);
                return this;
            }
        }
    }

    /// <summary>
    /// Work run off the UI thread: EnqueueWork makes the service and runs OnHandleWork.
    /// </summary>
    public abstract class JobIntentService : Service
    {
        protected abstract void OnHandleWork(Intent intent);

        public static void EnqueueWork(Context context, Java.Lang.Class cls, int jobId, Intent work)
        {
            var service = (JobIntentService)Activator.CreateInstance(cls.Type)!;
            service.OnCreate();
            // Each call makes a new service and runs its work on the thread pool, so items can
            // overlap; AndroidX runs enqueued work one at a time.
            Task.Run(() => service.OnHandleWork(work));
        }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : Android.Views.ViewGroup
    {
        public ConstraintLayout(Context? context) : base(context)
        {
        }

        public ConstraintLayout(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        internal override Android.Views.ViewGroup.LayoutParams GenerateLayoutParams(Android.Views.ViewGroup.LayoutParams source) => source as LayoutParams ?? new LayoutParams(source);

        public new class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context? context) : base(context)
        {
        }

        public AppCompatImageView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    /// <summary>
    /// Pull-to-refresh around one child; the host pulls with <see cref="PerformRefresh"/>.
    /// </summary>
    public class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public SwipeRefreshLayout(Context? context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public bool Refreshing { get; set; }

        public event EventHandler? Refresh;

        /// <summary>
        /// False here, so a pull always refreshes unless a subclass overrides it; AndroidX asks the
        /// child view whether it can scroll up.
        /// </summary>
        public virtual bool CanChildScrollUp() => false;

        public void PerformRefresh()
        {
            if (CanChildScrollUp()) return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AndroidX.VectorDrawable.Graphics.Drawable
{
    public class VectorDrawableCompat : Android.Graphics.Drawables.Drawable
    {
        /// <summary>
        /// Ignores res and theme and never gives null here; AndroidX parses the vector resource and
        /// returns null when it cannot.
        /// </summary>
        public static VectorDrawableCompat? Create(Resources res, int resId, Resources.Theme? theme) => new VectorDrawableCompat { ResourceId = resId };
    }
}
