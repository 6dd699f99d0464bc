/*
 * Legacy journey-subscription request serialized as userId and journeys, with an explicit cast to
 * the V2 request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.PosRoi.DTO.SignalR;

namespace PELVARA.PosRoi.DTO.Journeys;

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
	/// Copies UserId and casts each LineJourney, in order, into a new list; Journeys must not be
	/// null, since Select throws on a null source.
	/// </summary>
	public static explicit operator SignalR.Request.SubscribeToJourneysRequestV2(SubscribeToJourneysRequest request)
	{
		return new SignalR.Request.SubscribeToJourneysRequestV2
		{
			UserId = request.UserId,
			Journeys = request.Journeys.Select(x => (JourneyIdentifier)x).ToList()
		};
	}
}
