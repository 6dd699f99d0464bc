/*
 * Request subscribing a user to lines identified by integers, with both fields required under data
 * annotations validation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.SignalR.Request;

[DataContract]
public class SubscribeToLinesRequest
{
	/// <summary>
	/// Exactly 32 lowercase ASCII letters or digits.
	/// </summary>
	[Required]
	[RegularExpression(@"[a-z0-9]{32}$")]
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public string UserId { get; set; }

	[Required]
	[DataMember(Name = "lines")]
	[JsonPropertyName("lines")]
	public List<int> Lines { get; set; }
}
