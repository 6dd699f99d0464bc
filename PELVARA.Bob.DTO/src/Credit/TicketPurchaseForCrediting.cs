/*
 * Ticket purchase as read for crediting: identifiers, pay method, credited and total amounts,
 * order status, payment references and creation time, all serialized under matching names by both
 * serializers.
 */
using System;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Bob.DTO.Credit
{
	[DataContract]
	public class TicketPurchaseForCrediting
	{
		[Identifier]
		[DataMember(Name = "id")]
		[JsonPropertyName("id")]
		public int Id { get; set; }

		[Identifier]
		[DataMember(Name = "userId")]
		[JsonPropertyName("userId")]
		public int UserId { get; set; }

		[DataMember(Name = "paymethod")]
		[JsonPropertyName("paymethod")]
		public Paymethod Paymethod { get; set; }

		[DataMember(Name = "creditedAmount100")]
		[JsonPropertyName("creditedAmount100")]
		public int CreditedAmount100 { get; set; }

		/// <summary>
		/// The total is sent as totalPrice100 here but as totalFareAmount in the crediting
		/// transaction types, so mapping between them must rename it.
		/// </summary>
		[DataMember(Name = "totalPrice100")]
		[JsonPropertyName("totalPrice100")]
		public int TotalPrice100 { get; set; }

		[DataMember(Name = "status")]
		[JsonPropertyName("status")]
		public OrderStatus Status { get; set; }

		/// <summary>
		/// Payment reference strings; nothing here requires either to be set.
		/// </summary>
		[DataMember(Name = "netsTransactionId")]
		[JsonPropertyName("netsTransactionId")]
		public string NetsTransactionId { get; set; }

		[DataMember(Name = "swishId")]
		[JsonPropertyName("swishId")]
		public string SwishId { get; set; }

		[DataMember(Name = "isLegacy")]
		[JsonPropertyName("isLegacy")]
		public bool IsLegacy { get; set; }

		[DataMember(Name = "correlationId")]
		[JsonPropertyName("correlationId")]
		public string CorrelationId { get; set; }

		[DataMember(Name = "created")]
		[JsonPropertyName("created")]
		public DateTime Created { get; set; }

	}
}
