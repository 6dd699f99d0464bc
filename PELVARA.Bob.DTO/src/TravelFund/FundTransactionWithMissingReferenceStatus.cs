using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// Amount here has no "100" suffix and its unit is not stated, so do not assume it is in
	/// one-hundreds like the other fund amounts. BrokenId is an int, separate from CustomerId.
	/// </summary>
	[DataContract]
	public class FundTransactionWithMissingReferenceStatus
	{
	/// <summary>
	/// Gets or sets the customer identifier.
	/// </summary>
	[Identifier]
	[DataMember(Name = "customerId")]
	[JsonPropertyName("customerId")]
	public int CustomerId { get; set; }	
	
	/// <summary>
	/// Gets or sets the transaction amount. 
	/// </summary>
	[DataMember(Name = "amount")]
	[JsonPropertyName("amount")]
	public int Amount { get; set; }	

	/// <summary>
	/// Gets or sets the transaction broken Id. 
	/// </summary>
	[DataMember(Name = "brokenId")]
	[JsonPropertyName("brokenId")]
	public int BrokenId { get; set; }	
	}
}
