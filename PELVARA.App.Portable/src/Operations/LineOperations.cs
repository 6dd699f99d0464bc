/*
 * Fetches traffic line data from the backend: either the full line list, or one line variant
 * chosen by line number and route link key. Both methods build a URL from
 * Constants.Instance.ApiUrlBase and issue a GET through Rest.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Operations
{
    internal static class LineOperations
    {
        public static async Task<List<TrafficLineV4>> GetAllLinesAsync()
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v4/lines"
            };

            return await Rest.GetAsync<List<TrafficLineV4>>(urlBuilder.ToString());
        }

        public static async Task<TrafficLineV4> GetTrafficLineAsync(int lineNo, string routeLinkKey)
        {
            var urlBuilder = new UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = $"api/v4/line/{lineNo}/variant/{routeLinkKey}"
            };

            var result = await Rest.GetAsync<TrafficLineV4>(urlBuilder.ToString());
            return result;
        }
    }
}
