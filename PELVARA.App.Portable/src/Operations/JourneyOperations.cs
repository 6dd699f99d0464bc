/*
 * Queries the backend's journey, stop, line-map and deviation endpoints. Every call builds its URL
 * from Constants.Instance.ApiUrlBase, a versioned path and optional query parameters, then hands
 * it to Rest. Only the favourite info lookup posts a body, and no call here wraps a request with
 * user or signing data. Several methods return Rest's task directly instead of awaiting it, so
 * exceptions and cancellation surface at the caller's await.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Deviation;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Operations
{
    internal static class JourneyOperations
    {
        public static async Task<List<JourneyV5>> SearchJourney(JourneySearch searchParams)
        {
            // Parameters = { ... } without new adds these pairs to the collection UrlBuilder
            // already holds rather than replacing it. Enums are sent as their integer values.
            // TrafficTypeIds are comma-joined, so ids 2 and 7 become "2,7" and an empty set
            // becomes an empty string.
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v5/journeys",

                Parameters =
                {
                    {"fromPointId", searchParams.FromId},
                    {"fromPointType", ((int)searchParams.FromPointType).ToString()},
                    {"toPointId", searchParams.ToId},
                    {"toPointType", ((int)searchParams.ToPointType).ToString()},
                    {"dateTime", searchParams.JourneyDateTime.ToUtcString()},
                    {"directionType", ((int)searchParams.Direction).ToString()},
                    {"afterLimit", searchParams.AfterLimit.ToString()},
                    {"beforeLimit", searchParams.BeforeLimit.ToString()},
                    {"trafficTypes", string.Join(",", searchParams.TrafficTypeIds)}
                }
            };

            return await Rest.GetAsync<List<JourneyV5>>(urlBuilder.ToString()).ConfigureAwait(false);
        }

        public static async Task<JourneyV5> GetJourneyAsync(string journeyKey)
        {
            // journeyKey is appended to the path as given, with no escaping here.
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v5/journey/" + journeyKey
            };

            return await Rest.GetAsync<JourneyV5>(urlBuilder.ToString());
        }
        
        public static Task<List<StopPointV3>> SearchPoints(string query, bool stopsOnly, CancellationToken ct)
        {
            // The query is escaped with Uri.EscapeDataString before it goes into the parameters,
            // so "Main St" becomes "Main%20St". A null query throws ArgumentNullException.
            var urlParams = new Dictionary<string, string>() {{"query", System.Uri.EscapeDataString(query) }};

            // pointType=0 is added only when stopsOnly is true; otherwise no type filter is sent.
            if (stopsOnly) urlParams.Add("pointType", "0");

            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v3/stops",
                Parameters = urlParams
            };

            return Rest.GetAsync<List<StopPointV3>>(urlBuilder.ToString(), ct);
        }

        public static async Task<List<FavoriteInfoV3>> GetFavoriteInfo(List<FavoriteInfoRequestV4> requests)
        {
            var serviceUri = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v5/favoriteinfo"
            };

            // The list is placed inside FavoriteInfoRequestWrapperV4, so the body is one object
            // holding the requests rather than a bare list.
            var wrapper = new FavoriteInfoRequestWrapperV4()
            {
                FavoriteInfoRequests = requests
            };

            var result = await Rest.PostAsync<List<FavoriteInfoV3>>(serviceUri.ToString(), wrapper);

            return result;
        }

        public static Task<List<DeviationJsonV2>> GetDeviations()
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v2/deviations/app"
            };

            return Rest.GetAsync<List<DeviationJsonV2>>(urlBuilder.ToString());
        }

        internal static Task<StopPointWithDeparturesV4> GetPoint(int id)
        {
            // The id is formatted into the path; for example, 1234 gives api/v4/stop/1234.
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = $"api/v4/stop/{id}"
            };

            return Rest.GetAsync<StopPointWithDeparturesV4>(urlBuilder.ToString());
        }

        internal static Task<List<StopPointWithMapData>> StopPointMapData()
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v4/stops/map"
            };

            return Rest.GetAsync<List<StopPointWithMapData>>(urlBuilder.ToString());
        }
    }
}
