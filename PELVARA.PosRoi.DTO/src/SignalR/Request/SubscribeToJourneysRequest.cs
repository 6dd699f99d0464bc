/*
 * Legacy journey-subscription request in the SignalR request namespace, with the same userId and
 * journeys wire names as the V2 type it casts to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.PosRoi.DTO.SignalR.Request;

[DataContract]
[Obsolete("Replaced by PELVARA.PosRoi.DTO.SignalR.SubscribeToJourneysRequestV2")]
public class SubscribeToJourneysRequest
{
	[DataMember(Name = "userId")]
	[JsonPropertyName("userId")]
	public string UserId { get; set; }
	[DataMember(Name = "journeys")]
	[JsonPropertyName("journeys")]
	public List<LineJourney> Journeys { get; set; }

	/// <summary>
	/// Each LineJourney is cast to a JourneyIdentifier into a new list; Journeys must be non-null.
	/// </summary>
	public static explicit operator SubscribeToJourneysRequestV2(SubscribeToJourneysRequest request)
	{
		return new SubscribeToJourneysRequestV2
		{
			UserId = request.UserId,
			Journeys = request.Journeys.Select(x => (JourneyIdentifier)x).ToList()
		};
	}
}
