/*
 * Maps request and response DTOs to ISignable values by choosing the fields that identify each one
 * and passing them, in a fixed order, to Signable.FromObjArr. Each method is a one-line extension
 * named ToISignable, so callers write request.ToISignable() and the compiler picks the mapping
 * from the receiver's static type. No state is shared, and each result depends only on the object
 * passed in. Most mappings read one to three fields, a few pass the whole object, and two pass
 * nothing. A field that a mapping does not name has no effect on what FromObjArr receives, so
 * requests that differ only in such fields produce the same input.
 */
using System.Linq;
using PELVARA.Bob.DTO.Validator;
using PELVARA.Bob.DTO.AdminUsers;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.Bella;
using PELVARA.Bob.DTO.CreditCard;
using PELVARA.Bob.DTO.Credit;
using PELVARA.Bob.DTO.Customer;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.Ticket;
using PELVARA.Bob.DTO.Campaign;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.DbStats;
using PELVARA.Bob.DTO.Fraud;
using PELVARA.Bob.DTO.Error;
using PELVARA.Bob.DTO.Subscription;
using PELVARA.Bob.DTO.Export;
using PELVARA.Bob.DTO.HospitalTrips;
using PELVARA.Bob.DTO.Localization;
using PELVARA.Bob.DTO.Migration;
using PELVARA.Bob.DTO.Nets;
using PELVARA.Bob.DTO.PredefinedProduct;
using PELVARA.Bob.DTO.TicketEvent;
using PELVARA.Bob.DTO.Receipt;
using PELVARA.Bob.DTO.RegistrationRule;
using PELVARA.Bob.DTO.Reference;
using PELVARA.Bob.DTO.Sergel;
using PELVARA.Bob.DTO.Swish;
using PELVARA.Bob.DTO.TestGroup;
using PELVARA.Bob.DTO.Transaction;
using PELVARA.Bob.DTO.TravelFund;
using PELVARA.Bob.DTO.User;
using PELVARA.Bob.DTO.VoucherTicket;
using PELVARA.Bob.DTO.VoucherTicket.Request;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.Bob.DTO.Extensions
{
    /// <summary>
    /// All overloads share one name and differ only in the receiver type. To support a new DTO, add
    /// an overload here; a type with no matching overload will not compile when ToISignable is
    /// called on it.
    /// </summary>
    public static class GeneralISignableExtensions
    {
        /// <summary>
        /// Only Filter is passed, so two list requests with equal filters give FromObjArr the same
        /// input whatever their other fields hold.
        /// </summary>
        public static ISignable ToISignable(this ListValidatorsRequest obj)
        {
            return Signable.FromObjArr(obj.Filter);
        }

        public static ISignable ToISignable(this GetValidatorRequest obj)
        {
            return Signable.FromObjArr(obj.ValidatorId);
        }

        public static ISignable ToISignable(this RestartValidatorRequest obj)
        {
            return Signable.FromObjArr(obj.CertName);
        }

        public static ISignable ToISignable(this GetTicketEventsByTicketIdRequestV2 obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this AddValidatorServiceJournalRequest obj)
        {
            return Signable.FromObjArr(obj.Entry);
        }

        public static ISignable ToISignable(this AddValidatorServiceJournalLogRequest obj)
        {
            return Signable.FromObjArr(obj.Entry);
        }

        public static ISignable ToISignable(this GetValidatorServiceJournalRequest obj)
        {
            // Certname comes first and the IncludeOperational flag second. Arguments reach
            // FromObjArr in call order, so swapping them changes what it is given.
            return Signable.FromObjArr(obj.Certname, obj.IncludeOperational);
        }

        public static ISignable ToISignable(this AddTicketEventActionRequest obj)
        {
            // CustomerUserId comes before TicketId here, while the credit mappings below put the
            // transaction or purchase id first and the customer second; keep each order as it is.
            return Signable.FromObjArr(obj.CustomerUserId, obj.TicketId);
        }

        public static ISignable ToISignable(this TicketTransactionForCreditingRequest obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this TravelFundTransactionForCreditingRequest obj)
        {
            return Signable.FromObjArr(obj.FundTransactionId);
        }

        public static ISignable ToISignable(this CreditTransactionRequest obj)
        {
            // Both ids are passed, so a request that sets only one of them still sends the other
            // field's current value, default or null, as the second value.
            return Signable.FromObjArr(obj.FundTransactionId, obj.TicketOrderId);
        }

        public static ISignable ToISignable(this CreditTicketTransactionRequest obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId, obj.CustomerUserId);
        }

        public static ISignable ToISignable(this CreditTravelFundTransactionRequest obj)
        {
            return Signable.FromObjArr(obj.FundTransactionId, obj.CustomerUserId);
        }

        public static ISignable ToISignable(this ManualCreditTravelFundRequest obj)
        {
            // The amount is included with the customer id, so two manual credits for the same
            // customer with different amounts give different inputs.
            return Signable.FromObjArr(obj.CustomerUserId, obj.Amount100);
        }

        public static ISignable ToISignable(this AddFundsRequestV3 obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this TravelFundCreatePaymentRequest obj)
        {
            return Signable.FromObjArr(obj.Amount100);
        }

        public static ISignable ToISignable(this TravelFundCreatePaymentRequestV2 obj)
        {
            // The first version above passes only Amount100; this one appends BearerToken after
            // it, so the amount stays the first value.
            return Signable.FromObjArr(obj.Amount100, obj.BearerToken);
        }

        public static ISignable ToISignable(this VerifyTicketRequestV2 obj)
        {
            return Signable.FromObjArr(obj.Reference, obj.DeviceId);
        }

        public static ISignable ToISignable(this VerifyTicketRequestV3 obj)
        {
            return Signable.FromObjArr(obj.Reference, obj.BearerToken);
        }

        public static ISignable ToISignable(this GetCampaignsRequest obj)
        {
            // A null CampaignId is replaced by 0 before it is passed. A request with no campaign
            // id and one with id 0 therefore give identical inputs.
            return Signable.FromObjArr(obj.CampaignId ?? 0);
        }

        public static ISignable ToISignable(this GetCampaignClaimsRequest obj)
        {
            return Signable.FromObjArr(obj.CampaignId);
        }

        public static ISignable ToISignable(this SaveCampaignRequest obj)
        {
            return Signable.FromObjArr(obj.Name);
        }

        public static ISignable ToISignable(this RemoveCampaignRequest obj)
        {
            return Signable.FromObjArr(obj.CampaignId);
        }

        public static ISignable ToISignable(this SaveCampaignClaimsRequest obj)
        {
            // Only the CampaignId of the first claim is used, and the other claims have no effect.
            // Linq First throws InvalidOperationException when CampaignClaims is empty, and a null
            // CampaignClaims causes a NullReferenceException.
            return Signable.FromObjArr(obj.CampaignClaims.First().CampaignId);
        }

        public static ISignable ToISignable(this RemoveCampaignClaimsRequest obj)
        {
            // Uses the same first-claim rule as SaveCampaignClaimsRequest, with the same
            // exceptions for an empty or null claim list.
            return Signable.FromObjArr(obj.CampaignClaims.First().CampaignId);
        }

        public static ISignable ToISignable(this IssueTicketRequestV2 obj)
        {
            // Versions 2 to 4 all pass ProductIds as a single value, while version 5 below uses
            // CorrelationId instead.
            return Signable.FromObjArr(obj.ProductIds);
        }

        public static ISignable ToISignable(this IssueTicketRequestV3 obj)
        {
            return Signable.FromObjArr(obj.ProductIds);
        }

        public static ISignable ToISignable(this IssueTicketRequestV4 obj)
        {
            return Signable.FromObjArr(obj.ProductIds);
        }

        public static ISignable ToISignable(this IssueTicketRequestV5 obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this ProductsRequest obj)
        {
            // The zone array is wrapped in an explicit one-element object array. This makes the
            // whole array one value, rather than letting its elements be spread out as separate
            // arguments.
            return Signable.FromObjArr(new object[] { obj.Zones.ToArray() });
        }

        public static ISignable ToISignable(this BellaVoid obj)
        {
            // No values are passed, so every BellaVoid gives the same empty input.
            return Signable.FromObjArr();
        }

        public static ISignable ToISignable(this DbStatsRequest obj)
        {
            // DbName comes first, and the CollectionNames collection follows as one value.
            return Signable.FromObjArr(obj.DbName, obj.CollectionNames);
        }

        public static ISignable ToISignable(this GetCustomerRequest obj)
        {
            return Signable.FromObjArr(obj.CustomerUserId);
        }

        public static ISignable ToISignable(this CreditCardRegRequest obj)
        {
            return Signable.FromObjArr(obj.CultureInfoTwoLetterLanguageString);
        }

        public static ISignable ToISignable(this CreditCardConfirmRequestV2 obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this DeviceKeyRequest obj)
        {
            return Signable.FromObjArr(obj.KeyType);
        }

        public static ISignable ToISignable(this UpdateAdminUserRequest obj)
        {
            return Signable.FromObjArr(obj.User);
        }

        public static ISignable ToISignable(this RemoveAdminUserFromRoleRequest obj)
        {
            // AddAdminUserToRoleRequest below passes the same UserId and RoleId pair in the same
            // order. The request type is not part of the input, so adding and removing the same
            // pair give identical values.
            return Signable.FromObjArr(obj.UserId, obj.RoleId);
        }

        public static ISignable ToISignable(this GetAdminUserRequest obj)
        {
            return Signable.FromObjArr(obj.UserName);
        }

        public static ISignable ToISignable(this GetActiveAdminUserRequest obj)
        {
            return Signable.FromObjArr(obj.UserName);
        }

        public static ISignable ToISignable(this AddAdminUserToRoleRequest obj)
        {
            return Signable.FromObjArr(obj.UserId, obj.RoleId);
        }

        public static ISignable ToISignable(this AddAdminUserRequest obj)
        {
            return Signable.FromObjArr(obj.User);
        }

        public static ISignable ToISignable(this ResetUserPasswordRequest obj)
        {
            return Signable.FromObjArr(obj.UserId);
        }

        public static ISignable ToISignable(this GetErrorRequest obj)
        {
            return Signable.FromObjArr(obj.ErrorId);
        }

        public static ISignable ToISignable(this GetErrorListRequest obj)
        {
            // Only the paging values are passed. For example, Page 2 with PageSize 50 gives the
            // values 2 and 50 whatever else the request holds.
            return Signable.FromObjArr(obj.Page, obj.PageSize);
        }

        public static ISignable ToISignable(this AddSystemErrorRequest obj)
        {
            return Signable.FromObjArr(obj.Error);
        }

        public static ISignable ToISignable(this AddSystemErrorDetailsRequest obj)
        {
            return Signable.FromObjArr(obj.ErrorDetails);
        }

        public static ISignable ToISignable(this UserOperationRequestV2 obj)
        {
            // Reads obj.User.Id, so a request whose User is null throws a NullReferenceException
            // here. Op comes first and BearerToken last.
            return Signable.FromObjArr(obj.Op, obj.User.Id, obj.BearerToken);
        }

        public static ISignable ToISignable(this NetsPaymentInfoRequest obj)
        {
            return Signable.FromObjArr(obj.NetsReference);
        }

        public static ISignable ToISignable(this NetsPaymentInfoRequestV2 obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this GetActivityLogsRequest obj)
        {
            // Same paging pair as the error list, with CustomerId added as the third value.
            return Signable.FromObjArr(obj.Page, obj.PageSize, obj.CustomerId);
        }

        public static ISignable ToISignable(this GetTicketByIdRequestV2 obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this SendReceiptRequestV2 obj)
        {
            // Passes all three ids in this order even when only some apply, so unused ids still
            // appear as their default or null values.
            return Signable.FromObjArr(obj.CustomerUserId, obj.TicketPurchaseId, obj.FundTransactionId);
        }

        public static ISignable ToISignable(this UserMigrationRequest obj)
        {
            return Signable.FromObjArr(obj.PhoneNumber);
        }

        public static ISignable ToISignable(this UserSearchRequest obj)
        {
            // Only the Id of the nested User is used; a null User throws a NullReferenceException.
            return Signable.FromObjArr(obj.User.Id);
        }

        public static ISignable ToISignable(this GetCustomerForReceiptRequestV2 obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this CheckPhoneNumberRequest obj)
        {
            return Signable.FromObjArr(obj.PhoneNumber);
        }

        public static ISignable ToISignable(this SendTransactionDataRequest obj)
        {
            return Signable.FromObjArr(obj.CustomerUserId);
        }

        public static ISignable ToISignable(this HospitalTicketRequest obj)
        {
            // DeviceId comes before Reference here, the opposite of VerifyTicketRequestV2. Each
            // mapping must keep its own order.
            return Signable.FromObjArr(obj.DeviceId, obj.Reference);
        }

        public static ISignable ToISignable(this HospitalTicketRequestV2 obj)
        {
            return Signable.FromObjArr(obj.DeviceId, obj.Reference);
        }

        public static ISignable ToISignable(this HospitalTicketRequestV3 obj)
        {
            // Version 3 replaces DeviceId with BearerToken in the first position, and Reference
            // stays second.
            return Signable.FromObjArr(obj.BearerToken, obj.Reference);
        }

        public static ISignable ToISignable(this HospitalTicketResponse obj)
        {
            // This overload takes a response type, and the whole CorrelationIds collection is
            // passed as one value.
            return Signable.FromObjArr(obj.CorrelationIds);
        }

        public static ISignable ToISignable(this CreateVoucherTicketCompanyRequest obj)
        {
            // Only the nested company's Id is used; a null VoucherTicketCompany throws a
            // NullReferenceException.
            return Signable.FromObjArr(obj.VoucherTicketCompany.Id);
        }

        public static ISignable ToISignable(this GetVoucherTicketCompanyForNewBatchRequest obj)
        {
            return Signable.FromObjArr(obj.CompanyId);
        }

        public static ISignable ToISignable(this UpdateVoucherTicketCompanyRequest obj)
        {
            return Signable.FromObjArr(obj.VoucherTicketCompany.Id);
        }

        public static ISignable ToISignable(this GetVoucherTicketCompanyRequest obj)
        {
            return Signable.FromObjArr(obj.CompanyId);
        }

        public static ISignable ToISignable(this GetFilteredVoucherBatchesRequest obj)
        {
            // Filter is passed whole and its FromDate is passed again as the fourth value.
            // Arguments are evaluated left to right, so a null Filter fails with a
            // NullReferenceException on reading FromDate.
            return Signable.FromObjArr(obj.Filter, obj.Limit, obj.SortByColumn, obj.Filter.FromDate);
        }

        public static ISignable ToISignable(this SearchVoucherTicketCompaniesRequest obj)
        {
            return Signable.FromObjArr(obj.SearchString);
        }

        public static ISignable ToISignable(this GenerateBatchRequest obj)
        {
            return Signable.FromObjArr(obj.Batch);
        }

        public static ISignable ToISignable(this GetBatchSummaryRequest obj)
        {
            return Signable.FromObjArr(obj.BatchId);
        }

        public static ISignable ToISignable(this SaveBatchPaymentStatusRequest obj)
        {
            return Signable.FromObjArr(obj.BatchId, obj.Status);
        }

        public static ISignable ToISignable(this SaveBatchValidToRequest obj)
        {
            return Signable.FromObjArr(obj.ObfuscatedBatchId);
        }

        public static ISignable ToISignable(this IssueVoucherTicketRequest obj)
        {
            // The first version identifies the code by CodeId, and versions 2 and 3 below use Code
            // instead. All of them put Reference second.
            return Signable.FromObjArr(obj.CodeId, obj.Reference);
        }

        public static ISignable ToISignable(this IssueVoucherTicketRequestV2 obj)
        {
            return Signable.FromObjArr(obj.Code, obj.Reference);
        }

        public static ISignable ToISignable(this IssueVoucherTicketRequestV3 obj)
        {
            return Signable.FromObjArr(obj.Code, obj.Reference);
        }

        public static ISignable ToISignable(this SendBatchSummaryLinkToEmailRequest obj)
        {
            return Signable.FromObjArr(obj.BatchId, obj.EmailAddress);
        }

        public static ISignable ToISignable(this UpdateCustomerRequest obj)
        {
            return Signable.FromObjArr(obj.User);
        }

        public static ISignable ToISignable(this DepersonalizeCustomerRequest obj)
        {
            return Signable.FromObjArr(obj.UserId);
        }

        public static ISignable ToISignable(this SwishCreatePaymentRequestV3 obj)
        {
            return Signable.FromObjArr(obj.Amount100);
        }

        public static ISignable ToISignable(this SwishPaymentInfoRequest obj)
        {
            return Signable.FromObjArr(obj.SwishId);
        }

        public static ISignable ToISignable(this SwishPaymentInfoRequestV2 obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this TicketTypeRequest obj)
        {
            // Wraps the zone array as ProductsRequest does, so the array is one value.
            return Signable.FromObjArr(new object[] { obj.Zones.ToArray() });
        }

        public static ISignable ToISignable(this TransferTicketRequest obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this GetTicketTransferHistoryRequest obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this string obj)
        {
            // Lets a raw string be turned into an ISignable holding just that string. Extension
            // resolution means this overload applies to any expression whose static type is
            // string.
            return Signable.FromObjArr(obj);
        }

        public static ISignable ToISignable(this SearchHospitalAppointmentRequest obj)
        {
            return Signable.FromObjArr(obj.PersonalIdentityNumber);
        }

        public static ISignable ToISignable(this SearchVoucherCodeRequest obj)
        {
            return Signable.FromObjArr(obj.Code);
        }

        public static ISignable ToISignable(this RevokeVoucherCodeRequest obj)
        {
            return Signable.FromObjArr(obj.CodeId);
        }

        public static ISignable ToISignable(this ValidateVoucherTicketBatchRequest obj)
        {
            // The whole request object is passed as the only value, rather than selected fields.
            return Signable.FromObjArr(obj);
        }

        public static ISignable ToISignable(this CreditCardCancelationRequest obj)
        {
            return Signable.FromObjArr(obj.UserId);
        }

        public static ISignable ToISignable(this CreateGroupRequest obj)
        {
            return Signable.FromObjArr(obj.Name);
        }
        public static ISignable ToISignable(this DeleteGroupRequest obj)
        {
            return Signable.FromObjArr(obj.GroupId);
        }

        public static ISignable ToISignable(this GetGroupRequest obj)
        {
            return Signable.FromObjArr(obj.GroupId);
        }

        public static ISignable ToISignable(this ListGroupsRequest obj)
        {
            // Passes the whole request object, as ValidateVoucherTicketBatchRequest does.
            return Signable.FromObjArr(obj);
        }

        public static ISignable ToISignable(this AddMembersRequest obj)
        {
            // GroupId comes first, and the CustomerIds collection follows as a single value.
            return Signable.FromObjArr(obj.GroupId, obj.CustomerIds);
        }

        public static ISignable ToISignable(this RemoveMembersRequest obj)
        {
            // No fields are read, so every RemoveMembersRequest gives the same empty input, as
            // BellaVoid does.
            return Signable.FromObjArr();
        }

        public static ISignable ToISignable(this NetsCreatePaymentRequestV3 obj)
        {
            return Signable.FromObjArr(obj.Amount100);
        }

        public static ISignable ToISignable(this ProductOffersRequestV2 obj)
        {
            return Signable.FromObjArr(obj.ZoneIds);
        }

        public static ISignable ToISignable(this ZoneInformationRequest obj)
        {
            return Signable.FromObjArr(obj.ZoneIds);
        }

        public static ISignable ToISignable(this ZoneFilterRequest obj)
        {
            return Signable.FromObjArr(obj.ExternalZoneIds);
        }

        public static ISignable ToISignable(this ActivateTicketRequestV2 obj)
        {
            // Version 2 pairs Id with DeviceId, version 3 drops DeviceId, and version 4 identifies
            // the ticket only by CorrelationId.
            return Signable.FromObjArr(obj.Id, obj.DeviceId);
        }

        public static ISignable ToISignable(this ActivateTicketRequestV3 obj)
        {
            return Signable.FromObjArr(obj.Id);
        }

        public static ISignable ToISignable(this ActivateTicketRequestV4 obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this ActivateHospitalTicketRequest obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this TicketsRequestV2 obj)
        {
            return Signable.FromObjArr(obj.UserId, obj.DeviceId);
        }

        public static ISignable ToISignable(this TicketsRequestV3 obj)
        {
            // Version 3 passes the BearerTokens collection as one value, and version 4 below
            // passes a single BearerToken.
            return Signable.FromObjArr(obj.BearerTokens);
        }

        public static ISignable ToISignable(this TicketsRequestV4 obj)
        {
            return Signable.FromObjArr(obj.BearerToken);
        }

        public static ISignable ToISignable(this PredefinedProductRequest obj)
        {
            return Signable.FromObjArr(obj.Types);
        }

        public static ISignable ToISignable(this BuyableProductCategoriesRequest obj)
        {
            return Signable.FromObjArr(obj.ZoneIds);
        }

        public static ISignable ToISignable(this GetLocalizedStringsRequest obj)
        {
            return Signable.FromObjArr(obj.LanguageCode);
        }

        public static ISignable ToISignable(this ResignTicketRequest obj)
        {
            return Signable.FromObjArr(obj.TicketPurchaseId);
        }

        public static ISignable ToISignable(this GetCustomerDetailsRequest obj)
        {
            return Signable.FromObjArr(obj.CustomerUserId);
        }

        public static ISignable ToISignable(this DownloadTransactionDataRequest obj)
        {
            return Signable.FromObjArr(obj.Id);
        }

        public static ISignable ToISignable(this DownloadTicketReceiptDataRequest obj)
        {
            return Signable.FromObjArr(obj.Id);
        }

        public static ISignable ToISignable(this ProductExportResponse obj)
        {
            // This overload takes an export response, and only FareSetupId identifies it.
            return Signable.FromObjArr(obj.FareSetupId);
        }

        /// <summary>
        /// The receiver is a list, which is passed whole as one value. Any List of these requests
        /// also binds here through its implicit conversion to IList.
        /// </summary>
        public static ISignable ToISignable(this System.Collections.Generic.IList<UpdateProductCategoryUsageTypesRequest> obj)
        {
            return Signable.FromObjArr(obj);
        }

        public static ISignable ToISignable(this TicketTypeCodeRequest obj)
        {
            return Signable.FromObjArr(obj.Key);
        }

        public static ISignable ToISignable(this ClaimBearerRequest obj)
        {
            return Signable.FromObjArr(obj.BearerToken, obj.CustomerId);
        }

        public static ISignable ToISignable(this BearerMetadataRequest obj)
        {
            return Signable.FromObjArr(obj.BearerToken, obj.Metadata);
        }

        public static ISignable ToISignable(this BearerMetadataRequestV2 obj)
        {
            return Signable.FromObjArr(obj.BearerToken, obj.CustomerId, obj.Metadata);
        }

        public static ISignable ToISignable(this BearerMetadataRequestV3 obj)
        {
            // Seven values in this order. A change in any device or app field, such as OSVersion
            // or AppBuildNo, changes the input even when the token and customer stay the same.
            return Signable.FromObjArr(
                obj.BearerToken,
                obj.CustomerId,
                obj.ModelName,
                obj.OS,
                obj.OSVersion,
                obj.AppBuildNo,
                obj.AppVersionName);
        }

        public static ISignable ToISignable(this ReferenceRequest obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this UserRegisterRequestV2 obj)
        {
            return Signable.FromObjArr(obj.PhoneNumber, obj.Email);
        }

        public static ISignable ToISignable(this UserVerifyRequestV2 obj)
        {
            return Signable.FromObjArr(obj.UserId, obj.Code, obj.BearerToken);
        }

        public static ISignable ToISignable(this UserUpdateRequest obj)
        {
            return Signable.FromObjArr(obj.Email, obj.AutoReceipt);
        }

        public static ISignable ToISignable(this UserVerifyRequestV3 obj)
        {
            return Signable.FromObjArr(obj.PhoneNumber, obj.Code);
        }

        public static ISignable ToISignable(this CodeRequest obj)
        {
            return Signable.FromObjArr(obj.DeviceId, obj.PhoneNumber);
        }

        public static ISignable ToISignable(this UpgradeRequest obj)
        {
            return Signable.FromObjArr(obj.BearerToken);
        }

        public static ISignable ToISignable(this InitiateSubscriptionCreationRequest obj)
        {
            // The ProductOfferIds collection goes in as the third value, between the amount and
            // the pay method.
            return Signable.FromObjArr(obj.BearerToken, obj.Amount100, obj.ProductOfferIds, obj.Paymethod);
        }

        public static ISignable ToISignable(this CompleteSubscriptionCreationRequest obj)
        {
            return Signable.FromObjArr(obj.BearerToken, obj.CorrelationId);
        }

        public static ISignable ToISignable(this CancelSubscriptionRequest obj)
        {
            return Signable.FromObjArr(obj.CorrelationId);
        }

        public static ISignable ToISignable(this GetSubscriptionsRequest obj)
        {
            return Signable.FromObjArr(obj.BearerToken);
        }

        public static ISignable ToISignable(this GetUserSubscriptionsRequest obj)
        {
            return Signable.FromObjArr(obj.CustomerId);
        }

        public static ISignable ToISignable(this SmsDeliveryReportDto obj)
        {
            // Eleven delivery report fields are passed in this order, including both SentTimestamp
            // and Timestamp, so every listed field affects the input.
            return Signable.FromObjArr(obj.Segments,
                obj.Received,
                obj.Id,
                obj.RefId,
                obj.CustomParameters,
                obj.GateCustomParameters,
                obj.Operator,
                obj.OperatorResultCode,
                obj.ResultCode,
                obj.SentTimestamp,
                obj.Timestamp);
        }

        public static ISignable ToISignable(this RegistrationBlockRequest obj)
        {
            return Signable.FromObjArr(obj.PhoneNumber);
        }
    }
}
