using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Stop search and stop data. A search card makes its own instance, so its search can be
    /// cancelled on its own; the stops for the map are fetched once and shared by all.
    /// </summary>
    public class StopPointHelper : IStopPointHelper
    {
        private static StopPointHelper _instance;
        public static StopPointHelper Instance
        {
            get { return _instance ?? (_instance = new StopPointHelper()); }
        }

        private static Task<List<StopPointWithMapData>> _mapDataTask;
        private static readonly object MapDataLock = new object();

        private CancellationTokenSource _searchCancellation;

        public StopPointSearchState SearchState { get; private set; } = StopPointSearchState.Success;

        public event EventHandler? JourneySearchSearching;
        public event EventHandler<StopPointSearchFailedEventArgs> JourneySearchFailed = delegate { };
        public event EventHandler<StopPointSearchSuccessEventArgs> JourneySearchSuccess = delegate { };

        public void CancelSearch()
        {
            _searchCancellation?.Cancel();
        }

        /// <summary>
        /// Fills the model's result: the default list (my position and the stops picked before)
        /// for a query under two characters, else the stops matching the query. A search cancels
        /// the one before it.
        /// </summary>
        public async Task SearchForStopPointsAsync(StopPointSearchModel model)
        {
            if (!model.IsValid)
            {
                CancelSearch();
                await model.DefaultResultAsync().ConfigureAwait(false);
                return;
            }

            CancelSearch();
            var cancellation = new CancellationTokenSource();
            _searchCancellation = cancellation;
            SearchState = StopPointSearchState.Searching;
            JourneySearchSearching?.Invoke(this, EventArgs.Empty);
            try
            {
                var stops = await SearchForStopPointsAsync(model.Query, model.StopsOnly, cancellation.Token).ConfigureAwait(false);
                if (cancellation.IsCancellationRequested) return;
                model.Result = stops.Select(s => (JourneyPoint)s).ToList();
                SearchState = StopPointSearchState.Success;
                JourneySearchSuccess.Invoke(this, new StopPointSearchSuccessEventArgs(model.Result.Count));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                SearchState = StopPointSearchState.Failed;
                JourneySearchFailed.Invoke(this, new StopPointSearchFailedEventArgs(e.Message));
            }
        }

        public async Task<List<StopPointV3>> SearchForStopPointsAsync(string query, bool stopsOnly, CancellationToken ct)
        {
            return await JourneyOperations.SearchPoints(query, stopsOnly, ct).ConfigureAwait(false) ?? new List<StopPointV3>();
        }

        /// <summary>
        /// The stop with its departures.
        /// </summary>
        public Task<StopPointWithDeparturesV4?> GetStopPointAsync(int id)
        {
            return JourneyOperations.GetPoint(id)!;
        }

        /// <summary>
        /// Every stop with its position, fetched once; a failed fetch is tried again on the next
        /// call.
        /// </summary>
        public Task<List<StopPointWithMapData>> StopPointMapData()
        {
            lock (MapDataLock)
            {
                if (_mapDataTask == null || _mapDataTask.IsFaulted || _mapDataTask.IsCanceled)
                    _mapDataTask = JourneyOperations.StopPointMapData();
                return _mapDataTask;
            }
        }
    }
}
