using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.Reference;
using System;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// One fund ledger entry. Delta100, CreditedAmount100 and RemainingBalance are all in
	/// one-hundreds, although RemainingBalance has no "100" in its name or JSON key. The C#
	/// property Type is serialized as "transactionType", so renaming the property does not change
	/// the wire name. Time is a DateTimeOffset and keeps its offset, unlike the DateTime in
	/// TravelFundTransaction.
	/// </summary>
	[DataContract]
	public class FundTransaction
	{
	/// <summary>
	/// Gets or sets the transaction identifier.
	/// </summary>
	[Identifier]
	[DataMember(Name = "id")]
	[JsonPropertyName("id")]
	public int Id { get; set; }	
	
	/// <summary>
	/// Gets or sets the customer identifier.
	/// </summary>
	[Identifier]
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public int UserId { get; set; }	
	
	/// <summary>
	/// Gets or sets the transaction amount, in one-hundreds. 
	/// </summary>
	[DataMember(Name = "delta100")]
	[JsonPropertyName("delta100")]
	public int Delta100 { get; set; }		
		
	/// <summary>
	/// Gets or sets the credited amount, in one-hundreds. 
	/// </summary>
	[DataMember(Name = "creditedAmount100")]
	[JsonPropertyName("creditedAmount100")]
	public int CreditedAmount100 { get; set; }
	
	/// <summary>
	/// Gets or sets the transaction type. 
	/// </summary>
	[DataMember(Name = "transactionType")]
	[JsonPropertyName("transactionType")]
	public FundTransactionType Type { get; set; }
	
	/// <summary>
	/// Gets or sets the transaction reference.
	/// </summary>
	[DataMember(Name = "reference")]
	[JsonPropertyName("reference")]
	public Reference.Reference Reference { get; set; }

	/// <summary>
	/// Gets or sets the transaction time.
	/// </summary>
	[DataMember(Name = "time")]
	[JsonPropertyName("time")]
	public DateTimeOffset Time { get; set; }
	
	/// <summary>
	/// Gets or sets the transaction status. 
	/// </summary>
	[DataMember(Name = "status")]
	[JsonPropertyName("status")]
	public FundTransactionStatus Status { get; set; }

	/// <summary>
	/// Gets or sets the Nets transaction Id.
	/// </summary>
	[DataMember(Name = "netsTransactionId")]
	[JsonPropertyName("netsTransactionId")]
	public string NetsTransactionId { get; set; }

	/// <summary>
	/// Gets or sets the swish id.
	/// </summary>
	[DataMember(Name = "swishId")]
	[JsonPropertyName("swishId")]
	public string SwishId { get; set; }

	/// <summary>
	/// Gets or sets the balance after the operation, in one-hundreds.
	/// </summary>
	[DataMember(Name = "remainingBalance")]
	[JsonPropertyName("remainingBalance")]
	public int RemainingBalance { get; set; }

	/// <summary>
	/// Gets or sets the correlation identifier.
	/// </summary>
	[DataMember(Name = "correlationId")]
	[JsonPropertyName("correlationId")]
	public string CorrelationId { get; set; }

	}
}
