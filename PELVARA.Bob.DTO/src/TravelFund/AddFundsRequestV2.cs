using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Interfaces;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// Same payload as AddFundsRequest, except that it carries a specific Paymethod instead of a
	/// PaymethodCategory under the JSON name "paymethod". It also implements ICorrelationIdAudit.
	/// Both classes are in use, so keep their field names apart.
	/// </summary>
	[DataContract]
	public class AddFundsRequestV2 : ICorrelationIdAudit, IWithCustomerUserId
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
	/// Gets or sets the payment method.
	/// </summary>
	[DataMember(Name = "paymethod")]
	[JsonPropertyName("paymethod")]
	public Paymethod Paymethod { get; set; }
	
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
