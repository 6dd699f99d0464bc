/*
 * Holds one saved journey as a lazily created singleton and keeps it current with two
 * System.Timers timers. Assigning a journey starts a repeating resync timer that refetches it by
 * its key while the app is in the foreground, then checks whether its arrival time has passed.
 * Once arrival has passed, subscribers get an arrived event and a one-shot expiration timer is
 * armed. When that timer fires, the journey is cleared and an expired event is raised. A failed
 * resync also clears the journey and hands the exception to subscribers.
 */
using System.Timers;
using PELVARA.Api.DTO.Error;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using Constants = PELVARA.App.Portable.Constants;
using Timer = System.Timers.Timer;

namespace PELVARA.App.Portable.Services;

public class SavedJourneyService
{
    public Journey SavedJourney
    {
        get => _savedJourney;
        // Every assignment stops the pending expiration timer, even when the same instance is
        // assigned again. For a non-null value, the resync timer is restarted before the arrival
        // check, so an already arrived journey stops it again at once and arms a fresh expiration
        // timer. Because of that order, the arrived event can reach subscribers before the save
        // event.
        set
        {
            _savedJourney = value;
            _expirationTimer?.Stop();
            if (value != null)
            {
                StartNewSavedJourneyTimer();
                CheckIfSavedJourneyHasArrived();
                JourneySearchSaveEventHandler?.Invoke(this, null);
            }
            else
            {
                _updateSavedJourneyTimer?.Stop();
            }
        }
    }

    private Journey _savedJourney;

    private Timer _expirationTimer;
    private Timer _updateSavedJourneyTimer;

    /// <summary>
    /// The events start with no-op handlers, so raising them with no subscribers does nothing.
    /// </summary>
    public event EventHandler JourneySearchSaveEventHandler = (_, _) => { };
    public event EventHandler ExpirationTimerElapsedEventHandler = (_, _) => { };
    public event EventHandler SavedJourneyArrivedEventHandler = (_, _) => { };
    public event EventHandler<Exception> SavedJourneyLostJourneyKeyEventHandler = delegate(object _, Exception _) { };

    private static SavedJourneyService _instance;
    public static SavedJourneyService Instance
    {
        get { return _instance ?? (_instance = new SavedJourneyService()); }
    }

    /// <summary>
    /// The journey expires SavedJourneyExpirationMinutes after arrival. For example, with arrival
    /// at 10:00 and 30 minutes, the expiry is 10:30. At 10:31 the journey is expired immediately.
    /// At 10:10 the timer is armed for 20 minutes, which is 1,200,000 ms.
    /// </summary>
    public void CheckSavedJourneyExpiration()
    {
        try
        {
            if (SavedJourney != null)
            {
                // Add expiration duration to arrival
                DateTime? expirationTime = SavedJourney.HasRealTimeArrivalDeviation
                    ? SavedJourney.RealTimeArrivalDateTime?.Add(new TimeSpan(0, Constants.Instance.SavedJourneyExpirationMinutes, 0))
                    : SavedJourney.ArrivalDateTime.Add(new TimeSpan(0, Constants.Instance.SavedJourneyExpirationMinutes, 0));

                // The expiry test uses the real-time arrival only when the deviation flag is set.
                // The timer interval below uses the real-time arrival whenever it has a value.
                var currentTime = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
                if (expirationTime != null && expirationTime < currentTime)
                {
                    ExpireSavedJourney();
                }
                else
                {
                    _expirationTimer?.Stop();

                    // Calculate interval as integer
                    var arrivalTime = SavedJourney.RealTimeArrivalDateTime ?? SavedJourney.ArrivalDateTime;
                    var expirationTimeInterval = arrivalTime
                        .AddMinutes(Constants.Instance.SavedJourneyExpirationMinutes) -
                                                  TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;

                    // Cap intervall just below int.MaxValue because of OverflowException
                    var expirationTimeIntervalInMilliseconds = Math.Min(expirationTimeInterval.TotalMilliseconds,
                        int.MaxValue - 1);
                    // The cap at int.MaxValue - 1 ms is about 24.8 days.
                    StartNewExpirationTimer(expirationTimeIntervalInMilliseconds);
                }
            }
        }
        catch (Exception e)
        {
            // Failures are only logged, so a caller never sees an exception from this check.
            DiagnosticManager.Instance.SendException(typeof(JourneyHelper), "Something went wrong while chekcing saved journey",
                e, false, "CheckSavedJourneyExpiration");
        }
    }


    /// <summary>
    /// The expiration timer here runs for the full expiration duration counted from now, not from
    /// the arrival time.
    /// </summary>
    private void SavedJourneyArrived()
    {
        // Notify that saved journey arrived
        SavedJourneyArrivedEventHandler?.Invoke(this, null);
        try
        {
            _updateSavedJourneyTimer?.Stop();
        }
        catch (Exception e)
        {
            DiagnosticManager.Instance.SendException(typeof(SavedJourneyService), "NPE during SavedJourneyArrived timers stop",
                e, false, "SavedJourneyArrived");
        }

        // Client will receive an "expired" event after the expiration duration
        StartNewExpirationTimer(Constants.Instance.SavedJourneyExpirationMinutes.MinutesToMilliseconds());
    }

    /// <summary>
    /// This handler is raised on a timer thread, so the setter, its timers and every event it
    /// triggers run off the UI thread.
    /// </summary>
    private async void OnUpdateSavedJourneyTimerElapsed(object sender, ElapsedEventArgs e)
    {
        await UpdateSavedJourney();

        CheckIfSavedJourneyHasArrived();
    }

    /// <summary>
    /// In the background this returns without changing anything, so the journey keeps its last
    /// known data until the next tick.
    /// </summary>
    public async Task UpdateSavedJourney()
    {
        try
        {
            // Only perform update if in foreground
            if (!BackgroundTrackingService.IsInBackground)
            {
                // Journey may change between query and result  => passing journeyKey to verify
                var updatedSavedJourney = await PELVARA.App.Portable.Operations.JourneyOperations.GetJourneyAsync(SavedJourney.JourneyKey);

                // Important: Breaks the reference to the search result <-> saveJourney relation is broken during update.
                // Breaks the binding to the search route results, the user wont be able to see any updated infos from this point otherwise
                SavedJourney = (Journey)updatedSavedJourney;
            }
        }
        catch (Exception ex)
        {
            // A lost journey key is logged as a handled error. All other failures try to log a
            // description of the journey, and if building that description throws as well, a
            // shorter message is logged instead.
            var isExceptionLostJourneyKey =
                ex is BackendErrorException backendEx && backendEx.Error.ErrorCode == BackendErrorCode.SearchJourney_SavedJourneyLost;
            if (isExceptionLostJourneyKey)
            {
                // Log as handled
                DiagnosticManager.Instance.SendException(typeof(SavedJourneyService), "Lost Journey while getting detailed journey", ex, false, "UpdateSavedJourney");
            }
            else
            {
                // Log saved journey info; Might log bad data, if something went wrong with the save journey representation in memory
                try
                {
                    DiagnosticManager.Instance.SendException(typeof(SavedJourneyService),
                        "Could not update saved journey for " + SavedJourney.GetLoggingString(), ex, false, "UpdateSavedJourney");
                }
                catch
                {
                    DiagnosticManager.Instance.SendException(typeof(SavedJourneyService), "Could not send savedJourneyInfo for logging",
                        ex, false, "UpdateSavedJourney");
                }
            }

            // Clearing the journey stops both timers through the setter, so no expired event
            // follows a failed update.
            SavedJourney = null; // Server update failed, remove the saved journey and notify subscribers
            SavedJourneyLostJourneyKeyEventHandler?.Invoke(this, ex);
        }
    }

    /// <summary>
    /// The real-time arrival is preferred when present, and it is compared with the adjusted UTC
    /// clock used everywhere else in this service.
    /// </summary>
    private void CheckIfSavedJourneyHasArrived()
    {
        if (_savedJourney == null)
        {
            return;
        }

        var arrival = !_savedJourney.RealTimeArrivalDateTime.HasValue
            ? _savedJourney.ArrivalDateTime
            : _savedJourney.RealTimeArrivalDateTime.Value;

        if (arrival < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)
        {
            SavedJourneyArrived();
        }
    }

    /// <summary>
    /// The journey is cleared before the event is raised, so handlers already read SavedJourney as
    /// null.
    /// </summary>
    private void ExpireSavedJourney()
    {
        // Reset saved journey
        SavedJourney = null;
        ExpirationTimerElapsedEventHandler?.Invoke(this, null);
    }

    private void OnExpirationTimerElapsed(object sender, ElapsedEventArgs e)
    {
        ExpireSavedJourney();
    }

    /// <summary>
    /// The previous timer is disposed first, so at most one expiration countdown is live. AutoReset
    /// = false makes it fire once.
    /// </summary>
    private void StartNewExpirationTimer(double interval)
    {
        try
        {
            _expirationTimer?.Stop();
            _expirationTimer?.Dispose();
            _expirationTimer = new Timer
            {
                Interval = interval,
                AutoReset = false
            };
            _expirationTimer.Elapsed += OnExpirationTimerElapsed;
            _expirationTimer.Start();
        }
        catch (Exception e)
        {
            DiagnosticManager.Instance.SendException(typeof(JourneyHelper), "Could not start expirationTimer", 
                new SavedJourneyException(e.Message), false, "StartNewExpirationTimer");
        }
    }

    /// <summary>
    /// Resync seconds are converted to milliseconds; for example, 60 becomes 60000. AutoReset keeps
    /// its default of true, so the timer repeats until it is stopped.
    /// </summary>
    private void StartNewSavedJourneyTimer()
    {
        try
        {
            _updateSavedJourneyTimer?.Stop();
            _updateSavedJourneyTimer?.Dispose();
            _updateSavedJourneyTimer = new Timer
            {
                Interval = Constants.Instance.SavedJourneyResyncIntervalSeconds * 1000
            };
            // The timer was created on the line above, so the removal finds no handler and exactly
            // one subscription remains.
            _updateSavedJourneyTimer.Elapsed -= OnUpdateSavedJourneyTimerElapsed;
            _updateSavedJourneyTimer.Elapsed += OnUpdateSavedJourneyTimerElapsed;
            _updateSavedJourneyTimer.Start();
        }
        catch (Exception e)
        {
            DiagnosticManager.Instance.SendException(typeof(JourneyHelper), "Could not start saved journey timer", 
                new SavedJourneyException(e.Message), false, "StartNewSavedJourneyTimer");
        }
    }
}
