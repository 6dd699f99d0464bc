/*
 * Legacy request to unsubscribe a user from journeys, keeping the userId and journeys wire names
 * of the V2 type it casts to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.SignalR.Request;

[DataContract]
[Obsolete("Replaced by PELVARA.PosRoi.DTO.SignalR.UnsubscribeFromJourneysRequestV2")]
public class UnsubscribeFromJourneysRequest
{
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public string UserId { get; set; }
	[DataMember(Name = "journeys")]
	[JsonPropertyName("journeys")]
	public List<LineJourney> Journeys { get; set; }

	/// <summary>
	/// Casts each LineJourney to a JourneyIdentifier into a new list, in order; Journeys must be
	/// non-null.
	/// </summary>
	public static explicit operator UnsubscribeFromJourneysRequestV2(UnsubscribeFromJourneysRequest request)
	{
		return new UnsubscribeFromJourneysRequestV2
		{
			UserId = request.UserId,
			Journeys = request.Journeys.Select(x => (JourneyIdentifier)x).ToList()
		};
	}
}
