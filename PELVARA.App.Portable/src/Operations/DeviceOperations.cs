/*
 * Registers and unregisters a device for push notifications and fetches service information
 * messages. The two notification calls build their URL with System.UriBuilder and wrap the payload
 * with CreateSignedRequestAsync. GetServiceInformation uses the project's UrlBuilder and posts its
 * request without that wrapping. The service information reply is converted into app-side
 * ServiceInformationModel objects before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using PELVARA.Api.DTO;
using PELVARA.Api.DTO.Notification;

using Newtonsoft.Json;

using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Operations
{
    public class DeviceOperations : BaseOperations
    {
        #region Public Static Methods
        public static async Task<RegisterBearerResponse> RegisterDeviceForNotifications(string regId, string handle, string bearerToken, string platform, int build, IList<Business.Entities.WatchedLine> disturbanceSubscriptionLines)
        {
            string url = new UriBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v6/notify/register"
            }.ToString();

            // Only the line numbers of the watched lines are sent. An empty list sends an empty
            // subscription list, while a null list makes Select throw ArgumentNullException before
            // any request goes out.
            RegisterBearerRequest payload = new RegisterBearerRequest
            {
                RegistrationId = regId,
                Platform = platform,
                Handle = handle,
                BearerToken = bearerToken,
                Build = build,
                DisturbanceSubscriptionLines = disturbanceSubscriptionLines.Select(l => l.LineNumber).ToList()
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            // There is no ConfigureAwait here, so the method resumes on the captured context if
            // the caller had one.
            RegisterBearerResponse response = await Rest.PostAsync<RegisterBearerResponse>(url, signedRequest);

            return response;
        }

        public static async Task UnRegisterDeviceForNotifications(string regId)
        {
            string url = new UriBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v6/notify/unregister"
            }.ToString();

            UnregisterRequest payload = new UnregisterRequest
            {
                RegistrationId = regId
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            await Rest.PostAsync(url, signedRequest);
        }

        public static async Task<List<ServiceInformationModel>> GetServiceInformation(string os, int build, DateTimeOffset deviceDateTimeOffset)
        {
            var urlBuilder = new Operations.UrlBuilders.UrlBuilder(Business.Entities.Constants.Instance.ApiUrlBase)
            {
                Path = "api/v5/info"
            };

            // The device time is sent as a DateTimeOffset, so its UTC offset travels with it.
            var data = new ServiceInformationRequestV3
            {
                OS = os,
                Build = build,
                DeviceTime = deviceDateTimeOffset
            };

            var result = await Rest.PostAsync<List<ServiceInformationV5>>(urlBuilder.ToString(), data);
            // Each ServiceInformationV5 maps one-to-one to a ServiceInformationModel in the same
            // order; for example, three items in the reply give a list of three models.
            return result.Select(x => new ServiceInformationModel(x)).ToList();
        }
        #endregion
    }
}
