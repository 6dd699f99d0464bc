using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// Request to add money to a customer's travel fund. Delta100 is in one-hundreds of the
	/// currency unit, so 150 means 1.50. The JSON name "userId" is the wire contract;
	/// CustomerUserId is only a second C# name for the same value and is never serialized.
	/// </summary>
	[DataContract]
	public class AddFundsRequest : IWithCustomerUserId
	{
	/// <summary>
	/// Gets or sets the user identifier. 
	/// </summary>
	[Identifier]
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public int UserId { get; set; }
	
	/// <summary>
	/// Gets or sets the delta to add to the balance, in one-hundreds. 
	/// </summary>
	[DataMember(Name = "delta100")]
	[JsonPropertyName("delta100")]
	public int Delta100 { get; set; }

	/// <summary>
	/// Gets or sets the category of payment method.
	/// </summary>
	[DataMember(Name = "paymethodCategory")]
	[JsonPropertyName("paymethodCategory")]
	public PaymethodCategory PaymethodCategory { get; set; }
	
	/// <summary>
	/// Gets or sets the swish Id of the payment.
	/// </summary>
	[DataMember(Name = "swishId")]
	[JsonPropertyName("swishId")]
	public string SwishId { get; set; }

	/// <summary>
	/// Gets or sets the Nets transaction Id.
	/// </summary>
	[DataMember(Name = "netsTransactionId")]
	[JsonPropertyName("netsTransactionId")]
	public string NetsTransactionId { get; set; }

	/// <summary>
	/// Gets or sets the Customer User Id.
	/// </summary>
	[JsonIgnore]
	public int CustomerUserId { get => UserId; set => UserId = value;}
	}
}
