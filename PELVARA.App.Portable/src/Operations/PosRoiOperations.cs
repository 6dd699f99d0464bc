/*
 * Wraps four PosRoi subscription endpoints: journeys and lines, each with subscribe and
 * unsubscribe. Every method follows the same steps. It builds the URL from
 * Constants.Instance.ApiUrlBase plus a fixed path, puts the user id and the list into a request
 * DTO, passes that DTO through the inherited CreateSignedRequestAsync, and POSTs the signed result
 * with Rest.PostAsync. The deserialized body is returned unchanged. The methods share no state, so
 * they can be called in any order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.PosRoi.DTO.SignalR;
using PELVARA.PosRoi.DTO.SignalR.Request;
using PELVARA.PosRoi.DTO.SignalR.Response;

namespace PELVARA.App.Portable.Operations
{
    public class PosRoiOperations : BaseOperations
    {
        /// <summary>
        /// Only this method takes a CancellationToken, and it is handed to the POST alone, not to
        /// the signing step before it.
        /// </summary>
        public static async Task<IList<SubscribeToJourneysResponseV2>> SubscribeToJourneys(
            List<JourneyIdentifier> lineJourney, string userId, CancellationToken ct)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/posroi/journey/subscribe" }.ToString();

            SubscribeToJourneysRequestV2 payload = new SubscribeToJourneysRequestV2()
            {
                UserId = userId,
                Journeys = lineJourney
            };
            var signedRequest = await CreateSignedRequestAsync(payload);

            var journeysRes = await Rest.PostAsync<IList<SubscribeToJourneysResponseV2>>(uri, signedRequest, ct).ConfigureAwait(false);
            return journeysRes;
        }

        /// <summary>
        /// Returns the journey identifiers exactly as deserialized from the reply; nothing here
        /// compares them with lineJourneys.
        /// </summary>
        public static async Task<IList<JourneyIdentifier>> UnSubscribeFromJourneysAsync(List<JourneyIdentifier> lineJourneys, string userId)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/posroi/journey/unsubscribe" }.ToString();

            UnsubscribeFromJourneysRequestV2 payload = new UnsubscribeFromJourneysRequestV2()
            {
                UserId = userId,
                Journeys = lineJourneys
            };
            var signedRequest = await CreateSignedRequestAsync(payload);

            var unsubbed = await Rest.PostAsync<IList<JourneyIdentifier>>(uri, signedRequest).ConfigureAwait(false);
            return unsubbed;
        }

        /// <summary>
        /// Both the line list sent and the reply are plain ints, and the reply is returned straight
        /// from the response body.
        /// </summary>
        public static async Task<IList<int>> SubscribeToLines(List<int> lines, string userId)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/posroi/line/subscribe" }.ToString();

            SubscribeToLinesRequest payload = new SubscribeToLinesRequest()
            {
                UserId = userId,
                Lines = lines
            };
            var signedRequest = await CreateSignedRequestAsync(payload);

            var subbedlines = await Rest.PostAsync<IList<int>>(uri, signedRequest).ConfigureAwait(false);
            return subbedlines;
        }

        /// <summary>
        /// Mirrors SubscribeToLines with a different path and request type, and accepts no
        /// cancellation token.
        /// </summary>
        public static async Task<IList<int>> UnSubscribeFromLines(List<int> lines, string userId)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/posroi/line/unsubscribe" }.ToString();

            UnsubscribeFromLinesRequest payload = new UnsubscribeFromLinesRequest()
            {
                UserId = userId,
                Lines = lines
            };
            var signedRequest = await CreateSignedRequestAsync(payload);

            var subbedlines = await Rest.PostAsync<IList<int>>(uri, signedRequest).ConfigureAwait(false);
            return subbedlines;
        }
    }
}
