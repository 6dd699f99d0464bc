/*
 * Declares journey planning: new and follow-up searches with the same model type, single journeys
 * fetched by key or by model, and one nullable SavedJourney that can be updated and checked for
 * expiry. Search progress is visible both as the SearchType and SearchState properties and as
 * searching, failed and success events.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Models;
using JourneySearchModel = PELVARA.App.Portable.Models.JourneySearchModel;

namespace PELVARA.App.Portable.Helpers;

public interface IJourneyHelper
{
    JourneySearchType SearchType { get; }

    JourneySearchState SearchState { get; }

    /// <summary>
    /// Settable and nullable, so callers can replace the saved journey or set it to null.
    /// </summary>
    Journey? SavedJourney { get; set; }

    event EventHandler<JourneySearchType> JourneySearchSearchingEventHandler;
    event EventHandler<JourneySearchFailedEventArgs> JourneySearchFailedEventHandler;
    event EventHandler<JourneySearchSuccessEventArgs> JourneySearchSuccessEventHandler;
    event EventHandler JourneySearchSaveEventHandler;
    event EventHandler SavedJourneyArrivedEventHandler;

    event EventHandler? ExpirationTimerElapsedEventHandler;

    /// <summary>
    /// Unlike the other saved-journey events, this one passes an Exception to its subscribers.
    /// </summary>
    event EventHandler<Exception> SavedJourneyLostJourneyKeyEventHandler;

    Task<List<Journey>> SearchNewAsync(JourneySearchModel journeySearchModel);

    Task<List<Journey>> SearchMoreAsync(JourneySearchModel journeySearchModel);

    Task<Journey> GetJourneyAsync(string journeyKey);

    Task<Journey> GetImportantJourneyAsync(JourneySearchModel model);

    /// <summary>
    /// Update departuure and arrival
    /// </summary>
    Task UpdateSavedJourney();

    /// <summary>
    /// Checks whether saved journey has expired and triggers corresponding flags
    /// </summary>
    void CheckSavedJourneyExpiration();
}
