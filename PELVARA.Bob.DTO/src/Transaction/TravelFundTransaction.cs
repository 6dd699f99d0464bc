using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.Reference;
using PELVARA.Bob.DTO.TravelFund;
using System;

namespace PELVARA.Bob.DTO.Transaction
{
	/// <summary>
	/// List row for a fund transaction. Time is a DateTime here, not a DateTimeOffset, so the
	/// offset is lost compared with FundTransaction. Type and status go out under
	/// "fundTransactionType" and "fundTransactionStatus", which are different JSON keys from the
	/// ones FundTransaction uses. All amounts are in one-hundreds.
	/// </summary>
	[DataContract]
	public class TravelFundTransaction
	{
	/// <summary>
	/// Gets or sets the transaction identifier.
	/// </summary>
	[Identifier]
	[DataMember(Name = "id")]
	[JsonPropertyName("id")]
	public int Id { get; set; }	
	
	/// <summary>
	/// Gets or sets the correlation identifier.
	/// </summary>
	[DataMember(Name = "correlationId")]
	[JsonPropertyName("correlationId")]
	public string CorrelationId { get; set; }
	
	/// <summary>
	/// Gets or sets the transaction time.
	/// </summary>
	[DataMember(Name = "time")]
	[JsonPropertyName("time")]
	public DateTime Time { get; set; }
	
	/// <summary>
	/// Gets or sets the customer identifier.
	/// </summary>
	[Identifier]
	[DataMember(Name = "customerId")]
	[JsonPropertyName("customerId")]
	public int CustomerId { get; set; }	

	/// <summary>
	/// Gets or sets the transaction customer.
	/// </summary>
	[DataMember(Name = "customer")]
	[JsonPropertyName("customer")]
	public TransactionCustomer Customer { get; set; }
	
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
	[DataMember(Name = "fundTransactionType")]
	[JsonPropertyName("fundTransactionType")]
	public FundTransactionType FundTransactionType { get; set; }
	
	/// <summary>
	/// Gets or sets the transaction status. 
	/// </summary>
	[DataMember(Name = "fundTransactionStatus")]
	[JsonPropertyName("fundTransactionStatus")]
	public FundTransactionStatus FundTransactionStatus { get; set; }	
	
	/// <summary>
	/// Gets or sets the balance after the operation, in one-hundreds.
	/// </summary>
	[DataMember(Name = "remainingBalance")]
	[JsonPropertyName("remainingBalance")]
	public int RemainingBalance { get; set; }

	/// <summary>
	/// Gets or sets the transaction reference.
	/// </summary>
	[DataMember(Name = "reference")]
	[JsonPropertyName("reference")]
	public Reference.Reference Reference { get; set; }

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
	}
}
