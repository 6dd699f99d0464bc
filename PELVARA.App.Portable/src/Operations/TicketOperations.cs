/*
 * Calls the ticket-collection, transaction-export and receipt endpoints for a customer. Most
 * methods build a DTO and wrap it with the inherited CreateBellaRequestForUserAsync, either from a
 * BellaUser or from a customer id plus secret. They then POST it with Rest.PostAsync.
 * GetTicketsForTokensAsync instead uses CreateSignedRequestAsync, which takes no user. Replies
 * come back as DTO tickets, except in the two download methods, which turn the reply into raw
 * bytes. The alias at the top makes BellaTicket mean the app's entity type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.Export;
using PELVARA.Bob.DTO.Receipt;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Transaction;
using BellaTicket =  PELVARA.App.Portable.Business.Entities.BellaTicket;

namespace PELVARA.App.Portable.Operations
{
    internal class TicketOperations : BaseOperations
    {
        /// <summary>
        /// Uses the id-and-secret overload of the wrapping step rather than a BellaUser, and
        /// customerId goes both into the payload and into that wrapping.
        /// </summary>
        public static async Task<TransferTicketResponse> TransferTicketAsync
        (int customerId, string secret, int ticketPurchaseId, string phoneNumber)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/ticketcollection/transfer" }.ToString();
            TransferTicketRequest payload = new TransferTicketRequest
            {
                CustomerId = customerId,
                TicketPurchaseId = ticketPurchaseId,
                ToPhoneNo = phoneNumber
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(customerId, secret, payload);
            TransferTicketResponse r = await Utilities.Rest.PostAsync<TransferTicketResponse>(uri, bellaRequest).ConfigureAwait(false);
            return r;
        }

        /// <summary>
        /// The endpoint answers with a TicketResponseV2 envelope and only its Ticket property is
        /// returned; a null response would throw when Ticket is read.
        /// </summary>
        public static async Task<PELVARA.Bob.DTO.Ticket.TicketV2> ActivateTicketAsync(int userId, int ticketId, string secret, string bearerToken)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/ticketcollection/activate" }.ToString();

            ActivateTicketRequestV3 payload = new ActivateTicketRequestV3
            {
                Id = ticketId
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(userId , secret ,  payload);
            PELVARA.Bob.DTO.Ticket.TicketResponseV2 r = await Utilities.Rest.PostAsync<PELVARA.Bob.DTO.Ticket.TicketResponseV2>(uri, bellaRequest).ConfigureAwait(false);
            return r.Ticket;
        }

        /// <summary>
        /// The issue request carries only the correlation id, and the reply is read directly as a
        /// TicketV2 rather than through an envelope.
        /// </summary>
        public static async Task<PELVARA.Bob.DTO.Ticket.TicketV2> BuyTicketAsync(BellaUser bellaUser, string correlationId)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v3/ticketcollection/issue" }.ToString();

            IssueTicketRequestV5 ticketRequest = new IssueTicketRequestV5
            {
                CorrelationId = correlationId
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(bellaUser, ticketRequest);
            PELVARA.Bob.DTO.Ticket.TicketV2 r = await Utilities.Rest.PostAsync<PELVARA.Bob.DTO.Ticket.TicketV2>(uri, bellaRequest).ConfigureAwait(false);
            return r;
        }

        /// <summary>
        /// The bearer token and reference both travel in the payload, while the user is added by
        /// the wrapping step.
        /// </summary>
        public static async Task<PELVARA.Bob.DTO.Ticket.TicketV2> VerifyTicketAsync(BellaUser bellaUser, string reference, string bearerToken)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/ticketcollection/verify" }.ToString();
            VerifyTicketRequestV3 ticketVerifyRequest = new VerifyTicketRequestV3
            {
                BearerToken = bearerToken,
                Reference = reference
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(bellaUser, ticketVerifyRequest);
            PELVARA.Bob.DTO.Ticket.TicketV2 r = await Utilities.Rest.PostAsync<PELVARA.Bob.DTO.Ticket.TicketV2>(uri, bellaRequest).ConfigureAwait(false);
            return r;
        }

        /// <summary>
        /// The export arrives as a base64 string in EncodedFileData and is decoded to bytes.
        /// Convert.FromBase64String throws FormatException on malformed text and
        /// ArgumentNullException when the field is null.
        /// </summary>
        internal static async Task<byte[]>
            DownloadTransactionsAsync(BellaUser user)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/bella/trans/downloadtransactiondata" }.ToString();
            var req = new SendTransactionDataRequest() { CustomerUserId = user.UserIdInt };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, req);
            PELVARA.Bob.DTO.Transaction.DownloadTransactionDataResponse resp = 
                await Utilities.Rest.PostAsync<DownloadTransactionDataResponse>(uri, bellaRequest).ConfigureAwait(false);
            return Convert.FromBase64String(resp.EncodedFileData);
        }
        
        /// <summary>
        /// Takes two round trips: a POST that returns a URL string for the ticket's receipt, then a
        /// GET of that URL for the bytes.
        /// </summary>
        internal static async Task<byte[]> DownloadTransactionAsync
            (BellaUser user, BellaTicket ticket)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/receipt/ticket/downloadlink" }.ToString();
            var req = new SendReceiptRequestV2
            {
                CustomerUserId = user.UserIdInt, TicketPurchaseId = ticket.Id
            };

            var bellaRequest = await CreateBellaRequestForUserAsync(user, req);
            var url = await Utilities.Rest.PostAsync<string>(uri, bellaRequest).ConfigureAwait(false);
            // CancellationToken.None means the caller cannot cancel this download.
            var bytes = await Utilities.Rest.GetBytesAsync(url, CancellationToken.None);
            return bytes;
        }

        /// <summary>
        /// userID defaults to null and is sent as it is, so the call can be made without a user;
        /// signing goes through CreateSignedRequestAsync rather than the per-user wrapper.
        /// </summary>
        public static async Task<IList<PELVARA.Bob.DTO.Ticket.TicketV2>> GetTicketsForTokensAsync(List<string> bearerTokens, int? userID = null)
        {
            var uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/ticketcollection/getforbearer" }.ToString();
            TicketsRequestV3 payload = new TicketsRequestV3
            {
                BearerTokens = bearerTokens, UserId = userID 
            };

            var signedRequest = await CreateSignedRequestAsync(payload);
            var r = await Utilities.Rest.PostAsync<IList<PELVARA.Bob.DTO.Ticket.TicketV2>>(uri, signedRequest).ConfigureAwait(false);
            return r;
        }
    }
}
