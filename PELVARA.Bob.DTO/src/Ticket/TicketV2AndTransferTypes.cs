/*
 * Wire contracts for version 2 ticket records, ticket transfer and ticket verification.
 * TicketTransactionSlim and TicketV2 are flat records of a ticket purchase. They nest other
 * contract types such as TicketSlim, TransactionCustomer, ZonePresentationV2 and
 * TravellerPresentationV2. TransferTicketRequest, TransferTicketResponse and the
 * VerifyTicketRequest types carry calls in and results out. Properties with both a DataMember name
 * and a JsonPropertyName get the same key under either serializer, while properties without them
 * behave differently under each.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.ModelValidation;
using PELVARA.Bob.DTO.Transaction;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.Zones;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
	// **************************************************************
	//
	// ==> Version 2
	//
	// **************************************************************

	[DataContract]
	public class TicketTransactionSlim
	{
		[Identifier]
		[DataMember(Name = "id"), JsonPropertyName("id")]
		public int Id { get; set; }

		[DataMember(Name = "correlationId"), JsonPropertyName("correlationId")]
		public string CorrelationId { get; set; }

		/// <summary>
		/// Nullable, so an absent or JSON-null "customerId" gives null rather than 0.
		/// OriginalCustomerId follows the same rule.
		/// </summary>
		[Identifier]
		[DataMember(Name = "customerId"), JsonPropertyName("customerId")]
		public int? CustomerId { get; set; }

		[Identifier]
		[DataMember(Name = "originalCustomerId"), JsonPropertyName("originalCustomerId")]
		public int? OriginalCustomerId { get; set; }

		[DataMember(Name = "deviceId"), JsonPropertyName("deviceId")]
		public string DeviceId { get; set; }

		[DataMember(Name = "orderStatus"), JsonPropertyName("orderStatus")]
		public Bella.OrderStatus OrderStatus { get; set; }

		[DataMember(Name = "state"), JsonPropertyName("state")]
		public TicketState State { get; set; }

		[DataMember(Name = "reference"), JsonPropertyName("reference")]
		public string Reference { get; set; }

		[DataMember(Name = "mtb"), JsonPropertyName("mtb")]
		public string Mtb { get; set; }

		/// <summary>
		/// Declared as int, so System.Text.Json rejects a fractional JSON number here instead of
		/// rounding it.
		/// </summary>
		[DataMember(Name = "creditedAmount100"), JsonPropertyName("creditedAmount100")]
		public int CreditedAmount100 { get; set; }

		[DataMember(Name = "paymethod"), JsonPropertyName("paymethod")]
		public Paymethod Paymethod { get; set; }

		[DataMember(Name = "netsTransactionId"), JsonPropertyName("netsTransactionId")]
		public string NetsTransactionId { get; set; }

		[DataMember(Name = "swishId"), JsonPropertyName("swishId")]
		public string SwishId { get; set; }

		/// <summary>
		/// Non-nullable: a missing "created" key leaves DateTime.MinValue, whereas TimeOfIssue,
		/// StartOfValidity and CanBeActivatedTo stay null when absent.
		/// </summary>
		[DataMember(Name = "created"), JsonPropertyName("created")]
		public DateTime Created { get; set; }

		[DataMember(Name = "timeOfIssue"), JsonPropertyName("timeOfIssue")]
		public DateTime? TimeOfIssue { get; set; }

		[DataMember(Name = "startOfValidity"), JsonPropertyName("startOfValidity")]
		public DateTime? StartOfValidity { get; set; }

		[DataMember(Name = "canBeActivatedTo"), JsonPropertyName("canBeActivatedTo")]
		public DateTime? CanBeActivatedTo { get; set; }

		[DataMember(Name = "isLegacy"), JsonPropertyName("isLegacy")]
		public bool IsLegacy { get; set; }

		[DataMember(Name = "isCountyTicket"), JsonPropertyName("isCountyTicket")]
		public bool IsCountyTicket { get; set; }

		/// <summary>
		/// A missing "tickets" key leaves null, not an empty list, so readers must check for null
		/// before iterating.
		/// </summary>
		[DataMember(Name = "tickets"), JsonPropertyName("tickets")]
		public IList<TicketSlim> Tickets { get; set; }

		[DataMember(Name = "customer"), JsonPropertyName("customer")]
		public TransactionCustomer Customer { get; set; }

		[DataMember(Name = "bearerToken"), JsonPropertyName("bearerToken")]
		public string BearerToken { get; set; }

	}

	[DataContract]
	public class TicketTransfer
	{
		/// <summary>
		/// Transfer records point at the purchase by TicketPurchaseId and hold full
		/// TransactionCustomer objects for both sides, not just their ids.
		/// </summary>
		[Identifier]
		[DataMember(Name = "ticketPurchaseId"), JsonPropertyName("ticketPurchaseId")]
		public int TicketPurchaseId { get; set; }

		[DataMember(Name = "senderCustomer"), JsonPropertyName("senderCustomer")]
		public TransactionCustomer SenderCustomer { get; set; }

		[DataMember(Name = "receiverCustomer"), JsonPropertyName("receiverCustomer")]
		public TransactionCustomer ReceiverCustomer { get; set; }

		[DataMember(Name = "transferDate"), JsonPropertyName("transferDate")]
		public DateTime TransferDate { get; set; }
	}

	[DataContract]
	public class TicketV2
	{
		[Identifier]
		[DataMember(Name = "id"), JsonPropertyName("id")]
		public int Id { get; set; }

		[DataMember(Name = "correlationId"), JsonPropertyName("correlationId")]
		public string CorrelationId { get; set; }

		[Identifier]
		[DataMember(Name = "userId"), JsonPropertyName("userId")]
		public int? UserId { get; set; }

		[Identifier]
		[DataMember(Name = "originalUserId"), JsonPropertyName("originalUserId")]
		public int? OriginalUserId { get; set; }

		[DataMember(Name = "deviceId"), JsonPropertyName("deviceId")]
		public string DeviceId { get; set; }

		[DataMember(Name = "reference"), JsonPropertyName("reference")]
		public string Reference { get; set; }

		[DataMember(Name = "totalPrice"), JsonPropertyName("totalPrice")]
		public int TotalPrice { get; set; }

		[DataMember(Name = "mtb"), JsonPropertyName("mtb")]
		public string Mtb { get; set; }

		[DataMember(Name = "timeOfIssue"), JsonPropertyName("timeOfIssue")]
		public DateTime? TimeOfIssue { get; set; }

		/// <summary>
		/// The wire name "startOfValidity" differs from the property name. Renaming the property
		/// leaves the JSON key unchanged, and the key must stay distinct from
		/// "ticketStartOfValidity" further down.
		/// </summary>
		[DataMember(Name = "startOfValidity"), JsonPropertyName("startOfValidity")]
		public DateTime? ActivationStartOfValidity { get; set; }

		/// <summary>
		/// Serialized as "validInSeconds". Because the type is a non-nullable int, a value of 0
		/// cannot be told apart from an absent key.
		/// </summary>
		[DataMember(Name = "validInSeconds"), JsonPropertyName("validInSeconds")]
		public int ActivationValidInSeconds { get; set; }

		[DataMember(Name = "ticketStartOfValidity"), JsonPropertyName("ticketStartOfValidity")]
		public DateTime? TicketStartOfValidity { get; set; }

		/// <summary>
		/// TicketValidInSeconds is kept separate from ActivationValidInSeconds, and each is paired
		/// with its own nullable start time.
		/// </summary>
		[DataMember(Name = "ticketValidInSeconds"), JsonPropertyName("ticketValidInSeconds")]
		public int TicketValidInSeconds { get; set; }

		[DataMember(Name = "issuerSignatureExpire"), JsonPropertyName("issuerSignatureExpire")]
		public DateTime? IssuerSignatureExpire { get; set; }

		[DataMember(Name = "canBeActivatedTo"), JsonPropertyName("canBeActivatedTo")]
		public DateTime? CanBeActivatedTo { get; set; }

		[DataMember(Name = "canBeTransferred"), JsonPropertyName("canBeTransferred")]
		public bool CanBeTransferred { get; set; }

		[DataMember(Name = "productCategory"), JsonPropertyName("productCategory")]
		public TicketProductCategoryV2 ProductCategory { get; set; }

		[DataMember(Name = "zones"), JsonPropertyName("zones")]
		public IList<ZonePresentationV2> Zones { get; set; }

		[DataMember(Name = "travellers"), JsonPropertyName("travellers")]
		public IList<TravellerPresentationV2> Travellers { get; set; }

		/// <summary>
		/// Has no DataMember or JsonPropertyName. DataContractSerializer therefore skips it in this
		/// DataContract class. System.Text.Json ignores DataContract attributes and writes it under
		/// its property name, subject to any configured naming policy.
		/// </summary>
		public IList<TravellerPresentationV2> TravellersLegacy { get; set; }

		[DataMember(Name = "ticketInfos"), JsonPropertyName("ticketInfos")]
		public IList<TicketInfoV2> TicketInfos { get; set; }

		[DataMember(Name = "isCountyTicket"), JsonPropertyName("isCountyTicket")]
		public bool IsCountyTicket { get; set; }

		[DataMember(Name = "paymethod"), JsonPropertyName("paymethod")]
		public Paymethod Paymethod { get; set; }

		[DataMember(Name = "canSaveReceipt"), JsonPropertyName("canSaveReceipt")]
		public bool CanSaveReceipt { get; set; }

		[DataMember(Name = "isBlacklisted"), JsonPropertyName("isBlacklisted")]
		public bool IsBlacklisted { get; set; }

		[DataMember(Name = "numberOfActivations"), JsonPropertyName("numberOfActivations")]
		public int NumberOfActivations { get; set; }

		/// <summary>
		/// NumberOfActivations and RemainingActivations are separate ints that are each set
		/// independently. Both default to 0 when absent.
		/// </summary>
		[DataMember(Name = "remainingActivations"), JsonPropertyName("remainingActivations")]
		public int RemainingActivations { get; set; }

		[DataMember(Name = "activationStartMode"), JsonPropertyName("activationStartMode")]
		public ActivationStartMode ActivationStartMode { get; set; }

		[DataMember(Name = "bearerToken"), JsonPropertyName("bearerToken")]
		public string BearerToken { get; set; }
	}

	/// <summary>
	/// The implemented interface is satisfied through the CustomerUserId alias at the bottom of the
	/// class rather than by a separate stored value.
	/// </summary>
	[DataContract]
	public class TransferTicketRequest : ActivityLogging.IWithCustomerUserId
	{
		[IdentifierFormat]
		[Identifier]
		[DataMember(Name = "ticketPurchaseId"), JsonPropertyName("ticketPurchaseId")]
		public int TicketPurchaseId { get; set; }

		[IdentifierFormat]
		[Identifier]
		[DataMember(Name = "customerId"), JsonPropertyName("customerId")]
		public int CustomerId { get; set; }

		/// <summary>
		/// Required fails DataAnnotations validation for null and, because AllowEmptyStrings
		/// defaults to false, also for empty or whitespace-only strings.
		/// </summary>
		[Required]
		[DataMember(Name = "toPhoneNo"), JsonPropertyName("toPhoneNo")]
		public string ToPhoneNo { get; set; }

		/// <summary>
		/// Alias for CustomerId that satisfies IWithCustomerUserId: reading or writing it goes
		/// straight to CustomerId. JsonIgnore, together with the missing DataMember, keeps it off
		/// the wire, so the value travels once, as "customerId".
		/// </summary>
		[JsonIgnore]
		public int CustomerUserId { get => CustomerId; set { CustomerId = value; } }
	}

	[DataContract]
	public class TransferTicketResponse
	{
		/// <summary>
		/// Result, ReceivingCustomerId and CanBeTransferredInMinutes are independent fields. The
		/// two ints stay 0 unless the sender sets them.
		/// </summary>
		[DataMember(Name = "result"), JsonPropertyName("result")]
		public bool Result { get; set; }

		[Identifier]
		[DataMember(Name = "receivingCustomerId"), JsonPropertyName("receivingCustomerId")]
		public int ReceivingCustomerId { get; set; }

		[DataMember(Name = "canBeTransferredInMinutes"), JsonPropertyName("canBeTransferredInMinutes")]
		public int CanBeTransferredInMinutes { get; set; }
	}

	/// <summary>
	/// Shared by TicketV2.Travellers and TicketV2.TravellersLegacy, so a change here alters both
	/// lists.
	/// </summary>
	[DataContract]
	public class TravellerPresentationV2
	{
		[DataMember(Name = "id"), JsonPropertyName("id")]
		public int Id { get; set; }

		[DataMember(Name = "name"), JsonPropertyName("name")]
		public string Name { get; set; }

		[DataMember(Name = "count"), JsonPropertyName("count")]
		public int Count { get; set; }

		[DataMember(Name = "iconId"), JsonPropertyName("iconId")]
		public int IconId { get; set; }
	}

	/// <summary>
	/// Verify ticket from device.
	/// </summary>
	[DataContract]
	public class VerifyTicketRequestV2 : IWithDeviceId
	{
		/// <summary>
		/// V2 has no Required attributes, so DataAnnotations validation accepts null Reference and
		/// DeviceId. IWithDeviceId is met by the DeviceId property.
		/// </summary>
		[DataMember(Name = "reference"), JsonPropertyName("reference")]
		public string Reference { get; set; }
		[DataMember(Name = "deviceId"), JsonPropertyName("deviceId")]
		public string DeviceId { get; set; }
	}

	/// <summary>
	/// V3 carries a bearer token instead of a device id, meeting IWithBearerToken, and marks both
	/// fields Required so null or blank values fail validation. BearerTokenFormat is a further
	/// attribute applied to the token as well.
	/// </summary>
	[DataContract]
	public class VerifyTicketRequestV3 : IWithBearerToken
	{
		[Required]
		[DataMember(Name = "reference"), JsonPropertyName("reference")]
		public string Reference { get; set; }

		[Required]
		[BearerTokenFormat]
		[DataMember(Name = "bearerToken"), JsonPropertyName("bearerToken")]
		public string BearerToken { get; set; }
	}

	/// <summary>
	/// Lists the vouchers of a customer
	/// </summary>
	[DataContract]
	public class VoucherTicketsResponse
	{
		/// <summary>
		/// Lists the Ticket type from this namespace, not TicketV2, so its shape follows that other
		/// contract.
		/// </summary>
		[DataMember(Name = "tickets"), JsonPropertyName("tickets")]
		public IList<Ticket> Tickets { get; set; }
	}
}
