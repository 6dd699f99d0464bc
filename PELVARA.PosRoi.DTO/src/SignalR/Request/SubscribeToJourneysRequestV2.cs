/*
 * Journey-subscription request whose user id and journey list are both required under data
 * annotations validation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.SignalR.Request;

[DataContract]
public class SubscribeToJourneysRequestV2
{
	/// <summary>
	/// Must be exactly 32 lowercase ASCII letters or digits, because the attribute requires the
	/// match to cover the whole value.
	/// </summary>
	[Required]
	[RegularExpression(@"[a-z0-9]{32}$")]
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public string UserId { get; set; }

	[Required]
	[DataMember(Name = "journeys")]
	[JsonPropertyName("journeys")]
	public List<JourneyIdentifier> Journeys { get; set; }
}
