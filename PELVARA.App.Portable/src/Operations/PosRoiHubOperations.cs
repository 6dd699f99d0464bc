using System;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.PosRoi.DTO.SignalR.Response;

namespace PELVARA.App.Portable.Operations
{
    /// <summary>
    /// Where the live-position hub is: the backend answers with the hub's address and an access
    /// token bound to the user id, which the subscriptions of <see cref="PosRoiOperations"/> name.
    /// </summary>
    public class PosRoiHubOperations : BaseOperations
    {
        public static async Task<NegotiateResponse> NegotiateAsync(string userId, CancellationToken ct = default)
        {
            var urlBuilder = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/posroi/negotiate" };
            urlBuilder.Parameters.Add("userId", Uri.EscapeDataString(userId));
            return await Rest.GetAsync<NegotiateResponse>(urlBuilder.ToString(), ct).ConfigureAwait(false);
        }
    }
}
