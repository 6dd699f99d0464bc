/*
 * Provides a refresh control whose icon is hidden after use and shown again once a timer has run.
 * Turning Enabled on through the normal setter hides the icon and starts a timer of the configured
 * number of seconds; when it elapses the icon becomes visible and the timer is disposed.
 * EnableImmediately shows the icon at once without a timer. Clicking hides the icon and raises
 * RefreshButtonClickedEventHandler. Visibility changes are posted to the main thread because the
 * timer fires on a worker thread.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Maui = Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class RefreshButton : LinearLayout
    {
        private ImageView _refreshButton;
        /// <summary>
        /// Starts with an empty delegate, so the invocation list always holds at least one entry;
        /// OnTimerElapsed relies on this count.
        /// </summary>
        public event EventHandler RefreshButtonClickedEventHandler = delegate { };

        private Timer _timer;
        /// <summary>
        /// True when the last timer expiry found no handlers beyond the empty default one.
        /// </summary>
        public bool TimerExpiredWhenAppNotActive { get; private set; }

        public RefreshButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.refresh_button, this, true);

            Clickable = true;
            Focusable = true;

            _refreshButton = FindViewById<ImageView>(Resource.Id.refresh_button);
            SetVisibility();
            Click += (s, e) =>
            {
                SetVisibility();
                RefreshButtonClickedEventHandler?.Invoke(this, null);
            };
        }

        private void StartTimer()
        {
            // Disposes any running timer first, so only one countdown exists at a time.
            StopTimer();
            _timer = new Timer()
            {
                Interval = Constants.Instance.RefreshButtonTimerSeconds * 1000,
                Enabled = false
            };
            _timer.Elapsed += OnTimerElapsed;
            _timer.Start();
        }

        private void StopTimer()
        {
            if(_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// The default ViewStates.Gone hides the icon; callers pass Visible to show it.
        /// </summary>
        private void SetVisibility(ViewStates stateRefreshBtn = ViewStates.Gone)
        {
            Maui.MainThread.BeginInvokeOnMainThread(() => { _refreshButton.Visibility = stateRefreshBtn; });
        }

        public void EnableImmediately()
        {
            InternalSetEnabled(true, true);
        }

        /// <summary>
        /// Disabling an already disabled button returns early, but enabling always runs and
        /// restarts the timer. Forced enabling shows the icon and leaves the timer alone; otherwise
        /// the icon is hidden and the timer is started or stopped to match the new state.
        /// </summary>
        private void InternalSetEnabled(bool enabled, bool forced = false)
        {
            if (!enabled && enabled == Enabled)
                return;

            base.Enabled = enabled;
            TimerExpiredWhenAppNotActive = false;

            if (forced)
            {
                SetVisibility(ViewStates.Visible);
            }
            else
            {
                SetVisibility();

                if (Enabled)
                {
                    StartTimer();
                }
                else
                {
                    StopTimer();
                }
            }
        }

        /// <summary>
        /// Routing the setter through InternalSetEnabled makes every Enabled change hide the icon
        /// and start or stop the timer.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                InternalSetEnabled(value);
            }
        }

        private void OnTimerElapsed(object sender, EventArgs e)
        {
            if (sender is Timer)
            {
                // A length of 1 means only the empty default delegate is subscribed, so the expiry
                // is recorded as happening with no listener.
                TimerExpiredWhenAppNotActive = RefreshButtonClickedEventHandler.GetInvocationList().Length <= 1;
                SetVisibility(ViewStates.Visible);
                StopTimer();
            }
        }
    }
}
