using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using JourneySearchModel = PELVARA.App.Portable.Models.JourneySearchModel;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Singleton for the journey planner: new searches and more results from the backend, put into
/// the search model, with progress raised as events. The saved journey (its refresh, arrival and
/// expiry) is kept by SavedJourneyService; its members and events are handed on here.
/// </summary>
public class JourneyHelper : IJourneyHelper
{
    /// <summary>
    /// How many later journeys one "more results" search asks for.
    /// </summary>
    private const int MoreResultsLimit = 5;

    private static JourneyHelper _instance;
    public static JourneyHelper Instance
    {
        get { return _instance ?? (_instance = new JourneyHelper()); }
    }

    private JourneyHelper()
    {
        SearchState = JourneySearchState.Idle;
    }

    public JourneySearchType SearchType { get; private set; }

    public JourneySearchState SearchState { get; private set; }

    public event EventHandler<JourneySearchType> JourneySearchSearchingEventHandler = delegate { };
    public event EventHandler<JourneySearchFailedEventArgs> JourneySearchFailedEventHandler = delegate { };
    public event EventHandler<JourneySearchSuccessEventArgs> JourneySearchSuccessEventHandler = delegate { };

    public Journey? SavedJourney
    {
        get => SavedJourneyService.Instance.SavedJourney;
        set => SavedJourneyService.Instance.SavedJourney = value!;
    }

    public event EventHandler JourneySearchSaveEventHandler
    {
        add => SavedJourneyService.Instance.JourneySearchSaveEventHandler += value;
        remove => SavedJourneyService.Instance.JourneySearchSaveEventHandler -= value;
    }

    public event EventHandler SavedJourneyArrivedEventHandler
    {
        add => SavedJourneyService.Instance.SavedJourneyArrivedEventHandler += value;
        remove => SavedJourneyService.Instance.SavedJourneyArrivedEventHandler -= value;
    }

    public event EventHandler? ExpirationTimerElapsedEventHandler
    {
        add => SavedJourneyService.Instance.ExpirationTimerElapsedEventHandler += value;
        remove => SavedJourneyService.Instance.ExpirationTimerElapsedEventHandler -= value;
    }

    public event EventHandler<Exception> SavedJourneyLostJourneyKeyEventHandler
    {
        add => SavedJourneyService.Instance.SavedJourneyLostJourneyKeyEventHandler += value;
        remove => SavedJourneyService.Instance.SavedJourneyLostJourneyKeyEventHandler -= value;
    }

    public Task UpdateSavedJourney() => SavedJourneyService.Instance.UpdateSavedJourney();

    public void CheckSavedJourneyExpiration() => SavedJourneyService.Instance.CheckSavedJourneyExpiration();

    /// <summary>
    /// Searches from the model's points and time; the result replaces the model's journeys.
    /// </summary>
    public async Task<List<Journey>> SearchNewAsync(JourneySearchModel journeySearchModel)
    {
        return await SearchAsync(JourneySearchType.ForEarliestJourney, async () =>
        {
            var search = await journeySearchModel.ToJourneySearchNew();
            var journeys = await SearchJourneysAsync(search).ConfigureAwait(false);
            journeySearchModel.Journeys = journeys;
            return journeys;
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Searches the journeys departing after the model's last one and appends those not yet in the
    /// model; with no journeys yet it is a new search. Returns the appended journeys.
    /// </summary>
    public async Task<List<Journey>> SearchMoreAsync(JourneySearchModel journeySearchModel)
    {
        var last = journeySearchModel.Journeys?.LastOrDefault();
        if (last == null)
            return await SearchNewAsync(journeySearchModel).ConfigureAwait(false);

        return await SearchAsync(JourneySearchType.ForMoreResults, async () =>
        {
            var search = await journeySearchModel.ToJourneySearchNew();
            search.JourneyDateTime = last.DepartureDateTime.AddMinutes(1);
            search.BeforeLimit = 0;
            search.AfterLimit = MoreResultsLimit;

            var known = journeySearchModel.Journeys!.Select(j => j.JourneyKey).ToHashSet();
            var more = (await SearchJourneysAsync(search).ConfigureAwait(false)).Where(j => !known.Contains(j.JourneyKey)).ToList();
            journeySearchModel.Journeys = journeySearchModel.Journeys.Concat(more).ToList();
            return more;
        }).ConfigureAwait(false);
    }

    public async Task<Journey> GetJourneyAsync(string journeyKey)
    {
        return (Journey)await JourneyOperations.GetJourneyAsync(journeyKey).ConfigureAwait(false);
    }

    /// <summary>
    /// The journey to show first: the earliest one of the results that has not departed yet (or
    /// the last one when all have), fetched in full.
    /// </summary>
    public async Task<Journey> GetImportantJourneyAsync(JourneySearchModel model)
    {
        var journeys = model.Journeys ?? new List<Journey>();
        if (!journeys.Any()) throw new NullJourneyException();

        var now = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        var important = journeys.FirstOrDefault(j => j.RealTimeDepartureIfExistsOrElseDefaultDeparture >= now) ?? journeys.Last();
        return await GetJourneyAsync(important.JourneyKey).ConfigureAwait(false);
    }

    private static async Task<List<Journey>> SearchJourneysAsync(JourneySearch search)
    {
        var journeys = await JourneyOperations.SearchJourney(search).ConfigureAwait(false);
        return journeys.Select(j => (Journey)j).ToList();
    }

    /// <summary>
    /// Runs one search with its events: Searching first, then Success with the number of journeys
    /// or Failed with the error (the exception is thrown on).
    /// </summary>
    private async Task<List<Journey>> SearchAsync(JourneySearchType type, Func<Task<List<Journey>>> search)
    {
        SearchType = type;
        SearchState = JourneySearchState.Searching;
        JourneySearchSearchingEventHandler?.Invoke(this, type);
        try
        {
            var journeys = await search().ConfigureAwait(false);
            SearchState = JourneySearchState.Succeeded;
            JourneySearchSuccessEventHandler?.Invoke(this, new JourneySearchSuccessEventArgs(journeys.Count, type));
            return journeys;
        }
        catch (Exception e)
        {
            SearchState = JourneySearchState.Failed;
            IError error = e switch
            {
                BackendErrorException backendError => new Error(backendError.Message),
                ServiceCallFailedException => Error.NoJourneyInternetConnection,
                PermissionException or FeatureNotEnabledException => Error.NoPosition,
                _ => Error.Unknown,
            };
            JourneySearchFailedEventHandler?.Invoke(this, new JourneySearchFailedEventArgs(error, type));
            throw;
        }
    }
}
