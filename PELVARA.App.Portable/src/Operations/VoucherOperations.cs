/*
 * Static calls that ask the API to issue tickets for a code, each posting a request object with
 * the bearer token, the code and a new GUID reference. Two of the calls send a signed request, and
 * the for-user call instead wraps its request with the given user's details.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using PELVARA.Api.DTO.VoucherTicket;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.Bob.DTO.Ticket;
using static System.Guid;
using static PELVARA.App.Portable.Operations.BaseOperations;
using static PELVARA.App.Portable.Utilities.Rest;

namespace PELVARA.App.Portable.Operations
{
    public class VoucherOperations : BaseOperations
    {
        /// <summary>
        /// Posts the SSN as the code to the v2 hospital endpoint and returns a list of tickets
        /// instead of a single one.
        /// </summary>
        public static async Task<IList<TicketV2>> GetHospitalTicketsAsync(string SSN, string bearerToken)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/ticketcollection/issuehospital" }.ToString();

            // A new GUID reference is made on every call, so each request carries its own
            // reference.
            VoucherTicketsRequestV3 payload = new VoucherTicketsRequestV3()
            {
                BearerToken = bearerToken,
                Reference = NewGuid().ToString(),
                Code = SSN
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            var result = await PostAsync<IList<TicketV2>>(uri, signedRequest).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Posts a voucher code to the v3 issue-voucher endpoint and returns the single issued
        /// ticket.
        /// </summary>
        public static async Task<TicketV2> GetVoucherTicketsAsync(string voucherCode, string bearerToken)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v3/ticketcollection/issuevoucher" }.ToString();

            VoucherTicketsRequestV3 payload = new VoucherTicketsRequestV3()
            {
                BearerToken = bearerToken,
                Reference = NewGuid().ToString(),
                Code = voucherCode
            };

            var signedRequest = await CreateSignedRequestAsync(payload);

            var result = await PostAsync<TicketV2>(uri, signedRequest).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Like GetVoucherTicketsAsync, but sends an IssueVoucherTicketRequestV3 wrapped by
        /// CreateBellaRequestForUserAsync for the given user, to the issuevoucherforuser endpoint.
        /// </summary>
        public static async Task<TicketV2> GetVoucherTicketsForUserAsync(BellaUser user, string voucherCode, string bearerToken)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v3/ticketcollection/issuevoucherforuser" }.ToString();

            IssueVoucherTicketRequestV3 issueVoucherRequest = new IssueVoucherTicketRequestV3()
            {
                BearerToken = bearerToken,
                Reference = NewGuid().ToString(),
                Code = voucherCode
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, issueVoucherRequest);

            var result = await PostAsync<TicketV2>(uri, bellaRequest).ConfigureAwait(false);

            return result;
        }
    }
}
