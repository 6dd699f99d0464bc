using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.TravelFund
{
	/// <summary>
	/// Total100 is the balance after the operation in one-hundreds, for example 12345 for 123.45.
	/// </summary>
	[DataContract]
	public class AddFundsResponse
	{
	/// <summary>
	/// Gets or sets the user's balance after the operation, in one-hundreds.
	/// </summary>
	[DataMember(Name = "total100")]
	[JsonPropertyName("total100")]
	public int Total100 { get; set; }
	}
}
