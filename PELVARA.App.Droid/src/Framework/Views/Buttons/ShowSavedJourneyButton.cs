/*
 * Shows the saved journey as a button with its destination and departure time, refreshed on a
 * timer and cleared when the journey expires or is closed. It listens to three JourneyHelper
 * events: arrival stops the refresh timer, expiry clears the journey, and a lost journey key puts
 * the button into an error state and blocks clicks. OnJourneySaved starts the cycle; each timer
 * tick and the first call read JourneyHelper.Instance.SavedJourney and update the labels on the
 * main thread. Closing, expiry or a missing journey set SavedJourney to null, raise
 * SavedJourneyClosedEventHandler and stop the timer.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using PELVARA.App.Droid.Utilities;
using Timer = System.Timers.Timer;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Business.Entities;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using PELVARA.App.Portable.Utilities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using Maui = Microsoft.Maui.ApplicationModel;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class ShowSavedJourneyButton : LinearLayout
    {
        private LinearLayout _showJourneyButton;
        private FrameLayout _closeButton;
        private ImageView _journeyKeyLostIcon;
        private TextView _towardsText;
        private TextView _destinationText;
        private TextView _departureTimeLabel;

        public event EventHandler SavedJourneyClosedEventHandler = delegate { };
        public event EventHandler<Journey> SavedJourneyClickedEventHandler = delegate { };

        private Timer _updateJourneyDepartureTimer;
        /// <summary>
        /// Set when the journey key is lost, so clicks are ignored until a later successful refresh
        /// in UpdateJourneyInfo clears it.
        /// </summary>
        private bool _disableOnClickDueToError = false;

        public ShowSavedJourneyButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.show_saved_journey_button, this, true);

            _showJourneyButton = FindViewById<LinearLayout>(Resource.Id.show_journey_button);
            _closeButton = FindViewById<FrameLayout>(Resource.Id.close_saved_journey_button);
            _closeButton.ContentDescription = Strings.accessibilityCloseSavedJourney;
            _towardsText = FindViewById<TextView>(Resource.Id.towards_text);
            _destinationText = FindViewById<TextView>(Resource.Id.destination_text);
            _departureTimeLabel = FindViewById<TextView>(Resource.Id.departure_time);
            _journeyKeyLostIcon = FindViewById<ImageView>(Resource.Id.journey_key_lost_icon);
            _towardsText.Text = Strings.SharedToLabel;

            _closeButton.Click += OnJourneyCloseClick;
            _showJourneyButton.Click += OnSavedJourneyClick;
            // Removing each handler before adding it keeps one subscription even though the
            // constructor and OnAttachedToWindow both subscribe.
            JourneyHelper.Instance.SavedJourneyArrivedEventHandler -= OnSavedJourneyArrived;
            JourneyHelper.Instance.SavedJourneyArrivedEventHandler += OnSavedJourneyArrived;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler -= OnSavedJourneyExpired;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler += OnSavedJourneyExpired;
            JourneyHelper.Instance.SavedJourneyLostJourneyKeyEventHandler -= OnSavedJourneyLostJourneyKey;
            JourneyHelper.Instance.SavedJourneyLostJourneyKeyEventHandler += OnSavedJourneyLostJourneyKey;
        }

        /// <summary>
        /// Subscribes again on attach because OnDetachedFromWindow removes the handlers; the
        /// remove-then-add pair keeps this idempotent.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            JourneyHelper.Instance.SavedJourneyArrivedEventHandler -= OnSavedJourneyArrived;
            JourneyHelper.Instance.SavedJourneyArrivedEventHandler += OnSavedJourneyArrived;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler -= OnSavedJourneyExpired;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler += OnSavedJourneyExpired;
            JourneyHelper.Instance.SavedJourneyLostJourneyKeyEventHandler -= OnSavedJourneyLostJourneyKey;
            JourneyHelper.Instance.SavedJourneyLostJourneyKeyEventHandler += OnSavedJourneyLostJourneyKey;
        }

        /// <summary>
        /// Unsubscribes from the shared helper so a detached view no longer receives its events.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            JourneyHelper.Instance.SavedJourneyArrivedEventHandler -= OnSavedJourneyArrived;
            JourneyHelper.Instance.ExpirationTimerElapsedEventHandler -= OnSavedJourneyExpired;
            JourneyHelper.Instance.SavedJourneyLostJourneyKeyEventHandler -= OnSavedJourneyLostJourneyKey;
            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// Runs on the helper's thread; the flag is set at once so clicks are blocked before the UI
        /// update posted to the main thread runs.
        /// </summary>
        private void OnSavedJourneyLostJourneyKey(object sender, Exception ex)
        {
            AnalyticsHelper.Instance.SendException(typeof(ShowSavedJourneyButton), "Lost Journey while getting detailed journey", ex, false);
            _disableOnClickDueToError = true;
            Maui.MainThread.BeginInvokeOnMainThread(() =>
            {
                // Shows the modal and replaces the button's content with the lost-key message.
                ErrorLoadingJourney(Strings.ErrormodalOldjourneykeyMessage, Strings.ErrorLostJourneyKeyMessage);
                DestroyTimer();
            });
        }

        /// <summary>
        /// Raises SavedJourneyClickedEventHandler with the current saved journey; a cleared journey
        /// instead resets the button, shows an error and reports it.
        /// </summary>
        private void OnSavedJourneyClick(object sender, EventArgs e)
        {
            if (_disableOnClickDueToError)
                return;

            if (JourneyHelper.Instance.SavedJourney == null)
            {
                ClearJourneyAndStopUpdateTimer();
                NavigationHelper.NavigationManager.ShowErrorModal(Strings.errorUnknown);
                AnalyticsHelper.Instance.SendException(typeof(ShowSavedJourneyButton), "User attempted to open a null/cleared 'saved journey'", new SavedJourneyWasNullException(), false);
                return;
            }

            SavedJourneyClickedEventHandler?.Invoke(this, JourneyHelper.Instance.SavedJourney);
        }

        private void OnJourneyCloseClick(object sender, EventArgs e)
        {
            ClearJourneyAndStopUpdateTimer();
        }

        private void OnSavedJourneyArrived(object sender, EventArgs e)
        {
            DestroyTimer();
        }

        private void OnSavedJourneyExpired(object sender, EventArgs e)
        {
            ClearJourneyAndStopUpdateTimer();
        }

        /// <summary>
        /// Clearing the shared SavedJourney before raising the event means handlers already see no
        /// saved journey.
        /// </summary>
        private void ClearJourneyAndStopUpdateTimer()
        {
            JourneyHelper.Instance.SavedJourney = null;
            SavedJourneyClosedEventHandler?.Invoke(this, null);
            DestroyTimer();
        }

        /// <summary>
        /// Starts the refresh timer and updates the labels at once, so the first values do not wait
        /// for a full interval.
        /// </summary>
        public void OnJourneySaved()
        {
            StartTimer();
            UpdateJourneyInfo();
        }

        private void StartTimer()
        {
            if (_updateJourneyDepartureTimer != null)
            {
                DestroyTimer();
            }

            _updateJourneyDepartureTimer = new System.Timers.Timer()
            {
                Interval = Constants.Instance.FavoriteResyncIntervalSeconds * 1000,
                Enabled = false
            };
            _updateJourneyDepartureTimer.Elapsed -= OnTimerElapsed;
            _updateJourneyDepartureTimer.Elapsed += OnTimerElapsed;
            _updateJourneyDepartureTimer.Start();
        }

        /// <summary>
        /// Safe to call with no timer; the handler is removed before stopping so a late tick does
        /// not update the labels.
        /// </summary>
        public void DestroyTimer()
        {
            if(_updateJourneyDepartureTimer != null) _updateJourneyDepartureTimer.Elapsed -= OnTimerElapsed;
            _updateJourneyDepartureTimer?.Stop();
            _updateJourneyDepartureTimer?.Dispose();
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            UpdateJourneyInfo();
        }

        /// <summary>
        /// Either argument may be null to skip that part: no modal, or no change to the button's
        /// content.
        /// </summary>
        private void ErrorLoadingJourney(string modalErrorMessage, string errorSavedJourneyText)
        {
            if (modalErrorMessage != null)
            {
                NavigationHelper.NavigationManager.ShowErrorModal(modalErrorMessage);
            }

            if (errorSavedJourneyText != null)
            {
                // Hides the direction and time labels and shows the lost-key icon;
                // UpdateJourneyInfo reverses this once a refresh succeeds.
                _towardsText.Visibility = ViewStates.Gone;
                _departureTimeLabel.Visibility = ViewStates.Gone;
                _journeyKeyLostIcon.Visibility = ViewStates.Visible;
                _destinationText.Text = errorSavedJourneyText;
            }
        }

        /// <summary>
        /// Reads the saved journey when called, not when the timer was started, so it follows
        /// changes made through JourneyHelper.
        /// </summary>
        private void UpdateJourneyInfo()
        {
            Journey journey = JourneyHelper.Instance.SavedJourney;

            // A missing journey or journey key is reported and ends the saved journey instead of
            // leaving stale text.
            if (journey == null || journey.JourneyKey == null)
            {
                AnalyticsHelper.Instance.SendException(typeof(ShowSavedJourneyButton), "User attempted to open a null/cleared 'saved journey'", new JourneyNullForDescriptionCardException(), false);
                ClearJourneyAndStopUpdateTimer();
                return;
            }

            // Timer ticks come on a worker thread, so the view changes are posted to the main
            // thread.
            Maui.MainThread.BeginInvokeOnMainThread(async () =>
            {
                _destinationText.Text = journey.ToDisplayName();
                _disableOnClickDueToError = false;

                if (journey.IsCancelled)
                {
                    // Cancelled journeys use the same text for screen readers and display;
                    // otherwise the spoken text gets an extra prefix.
                    var text = journey.GetCancelledDepartureText();
                    _departureTimeLabel.ContentDescription = text;
                    _departureTimeLabel.Text = text;
                }
                else
                {
                    _departureTimeLabel.ContentDescription = Strings.accessibilitySavedJourney + " " + journey.GetDepartureText();
                    _departureTimeLabel.Text = journey.GetDepartureText();
                }

                // Only when the error state is showing are the hidden labels restored and the icon
                // removed.
                if (_journeyKeyLostIcon.Visibility == ViewStates.Visible)
                {
                    _towardsText.Visibility = ViewStates.Visible;
                    _departureTimeLabel.Visibility = ViewStates.Visible;
                    _journeyKeyLostIcon.Visibility = ViewStates.Gone;
                }
            });
        }
    }
}
