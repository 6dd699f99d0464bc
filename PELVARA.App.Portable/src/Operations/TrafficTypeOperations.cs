/*
 * Fetches the list of traffic types with a plain GET. Unlike the other operation classes, it does
 * not extend BaseOperations and applies no signing or user wrapping.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Operations.UrlBuilders;

namespace PELVARA.App.Portable.Operations
{
    public class TrafficTypeOperations
    {
        public static Task<List<TrafficTypeV2>> GetTrafficTypes()
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v1/traffictypes" }.ToString();
        
            return Utilities.Rest.GetAsync<List<TrafficTypeV2>>(uri);
        }
    }
}
