using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// Amount100 is the balance in one-hundreds. LastTransactionStatus describes only the most
	/// recent transaction, not the balance as a whole, so a failed last transaction can sit next to
	/// a non-zero amount.
	/// </summary>
	[DataContract]
	public class FundUserBalance
	{
	/// <summary>
	/// Gets or sets the user identifier. 
	/// </summary>
	[Identifier]
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public int UserId { get; set; }	
	
	/// <summary>
	/// Gets or sets the amount, in one-hundreds. 
	/// </summary>
	[DataMember(Name = "amount100")]
	[JsonPropertyName("amount100")]
	public int Amount100 { get; set; }		
	
	/// <summary>
	/// Gets or sets the status of the last transaction. 
	/// </summary>
	[DataMember(Name = "lastTransactionStatus")]
	[JsonPropertyName("lastTransactionStatus")]
	public FundTransactionStatus LastTransactionStatus { get; set; }		
	}
}
